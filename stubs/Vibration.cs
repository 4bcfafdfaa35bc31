// Stand-in for the phone's vibration plug-in: no device is here, so a vibration does nothing.
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
    }
}
