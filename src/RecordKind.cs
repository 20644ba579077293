/// <summary>
/// DRIVE.TYPE values, compared as (int)kind == TYPE: 1 is driving, 2 is parking. The other names
/// are read only by the renamed SceneHistory copies.
/// </summary>
public enum RecordKind
{
    None = 0,
    All = 1,
    Park = 2,
    Type3 = 3,
    Type4 = 4,
    Type5 = 5,
    Type7 = 7,
    Type8 = 8,
    Information,
    Event,
    Success,
    Warning,
    Error,
    Debug
}
