namespace GarneVo.Utils
{
    /// <summary>
    /// Callback signature that takes and returns int parameters.
    /// </summary>
    public delegate int HOOKPROC(int nCode, int wParam, int lParam);
}
