namespace Fennorio.CommonComponents.CommonDomain.Helpers
{
    public static class Delegates
    {
        /// <summary>
        /// A callback that takes an int.
        /// </summary>
        public delegate void IntParamMethodInvoker(int value);
    }
}
