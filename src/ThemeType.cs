//白天、黑夜和boss主题
public enum ThemeType
{
    Day,
    Night,
    /// <summary>
    /// ExampleScene builds the boss theme apart from the list holding Day and Night.
    /// </summary>
    Boss,
}
