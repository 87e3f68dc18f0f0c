namespace ZenlaLin
{
    /// <summary>
    /// Holds the text copy of the parameter list that ParameterForm rebuilds after each load and
    /// read: a title line, the product model, then "address value" per row.
    /// </summary>
    class DebugForm
    {
        public static string nomodbussavefile;
    }
}
