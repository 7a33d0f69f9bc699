/// <summary>
/// Resource ids raised by EducationData's changeResourceEvent; gold is 1.
/// </summary>
public enum EducationResourceID
{
    TotalGold = 1
}
