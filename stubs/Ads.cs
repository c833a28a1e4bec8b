// Stand-ins for the two ad networks' show calls, MIBEVO_Show and GMHZ_Show. No ad service is rebuilt:
// ShowNow only counts and prints.
using System;

public class AdShow
{
    public int shown;

    public void ShowNow()
    {
        shown++;
        Console.WriteLine("[ad] " + GetType().Name + ".ShowNow");
    }
}

public class MIBEVO_Show : AdShow
{
    public static readonly MIBEVO_Show Instance = new MIBEVO_Show();
}

public class GMHZ_Show : AdShow
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();
}
