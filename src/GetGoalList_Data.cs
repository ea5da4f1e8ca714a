/// <summary>
/// Holds one goal's code, bilingual text, bonus value and integer status; Status presents that
/// integer as text.
/// </summary>
public class GetGoalList_Data
{
	public int status;

	public string goalContentEn;

	public string goalContentTc;

	public int newBonusValue;

	public string goalCode;

	public string Status
	{
		get
		{
			return status.ToString();
		}
		set
		{
			// int.Parse throws on non-numeric text, leaving status unchanged.
			status = int.Parse(value);
		}
	}

	public string GoalContentEn => goalContentEn;

	public string GoalContentTc => goalContentTc;

	public int NewBonusValue => newBonusValue;

	public string GoalCode => goalCode;
}
