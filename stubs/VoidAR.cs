// Stand-in for the VoidAR AR SDK, whose markerless tracking needs a phone camera: it keeps whether
// tracking runs and prints what was asked.
using System;

public class VoidAR
{
    static readonly VoidAR instance = new VoidAR();
    internal bool tracking;

    public static VoidAR GetInstance()
    {
        return instance;
    }

    public void startMarkerlessTracking()
    {
        tracking = true;
        Console.WriteLine("VoidAR: markerless tracking started");
    }

    public void resetMarkerless()
    {
        tracking = false;
        Console.WriteLine("VoidAR: markerless tracking reset");
    }
}
