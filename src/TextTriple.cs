/// <summary>
/// Holds three strings, set only by the constructor and read back through getter-only properties.
/// </summary>
internal struct TextTriple {
	private string first;

	private string second;

	private string third;

	public string Third => third;

	public string First => first;

	public string Second => second;

	public TextTriple(string first, string second, string third) {
		this.first = first;
		this.second = second;
		this.third = third;
	}
}
