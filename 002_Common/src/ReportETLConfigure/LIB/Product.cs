namespace ReportETLConfigure.LIB
{
    /// <summary>
    /// The product whose archive these programs report on.
    /// </summary>
    public static class Product
    {
        public const string BOMW6 = "BOMW6";

        public static string GetVersion()
        {
            return BOMW6;
        }
    }
}
