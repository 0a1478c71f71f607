/// <summary>
/// Maps true to 1 and false to 0; any nonzero int reads true.
/// </summary>
public static class BooleanExtensions
{
    public static int ToInt(this bool value)
    {
        return value ? 1 : 0;
    }
    public static bool ToBool(this int value)
    {
        return value == 0 ? false : true;
    }
}
