namespace Example
{
    /// <summary>
    /// Runs ViPraAna.vi on the path given on the command line and prints the string it returns.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            System.Console.Write(InteropAssembly.LabVIEWExports.ViPraAna(args[0]));
        }
    }
}
