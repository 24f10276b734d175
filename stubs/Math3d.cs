// Stand-in for the Math3d helper script: only Init is called, and there is nothing to set up.
public static class Math3d
{
    public static void Init() { }
}
