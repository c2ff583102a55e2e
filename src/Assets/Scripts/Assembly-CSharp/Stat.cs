/// <summary>
/// Plain holder pairing a stat identifier with its data type and change frequency, all settable
/// after construction.
/// </summary>
public class Stat
{
	public Stat(string statId, DataType dataType, ChangeFrequency changeFrequency)
	{
	    this.StatId = statId;
	    this.DataType = dataType;
	    this.ChangeFrequency = changeFrequency;
	}

	public string StatId { get; set; }
	public DataType DataType { get; set; }
	public ChangeFrequency ChangeFrequency { get; set; }
}
