/// <summary>
/// DRIVE.TYPE values, compared as (int)kind == TYPE: 1 is driving, 2 is parking.
/// </summary>
public enum RecordKind
{
    All = 1,
    Park = 2
}
