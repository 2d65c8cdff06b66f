/// <summary>
/// Static helper whose parseInt hands the string straight to int.Parse.
/// </summary>
public class Integer
{

    public Integer()
    {
    }

    public static int parseInt(string arg)
    {
        return (int.Parse(arg));
    }

}
