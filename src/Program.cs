using System;
using System.Windows.Forms;

namespace IQ
{
    /// <summary>Starts one screen by name: `mono IQ.exe IQSY01` opens FormIQSY01.</summary>
    public static class Program
    {
        /// <summary>The screen of that name (the class name less "Form"), or null if there is none.</summary>
        public static Form Open(string name)
        {
            Type type = Type.GetType("IQ.Form" + name);
            return type != null && typeof(EF.EFForm).IsAssignableFrom(type) ? (Form)Activator.CreateInstance(type) : null;
        }

        [STAThread]
        static int Main(string[] args)
        {
            Form screen = args.Length == 1 ? Open(args[0]) : null;
            if (screen == null)
            {
                Console.Error.WriteLine("usage: IQ.exe SCREEN, e.g. IQ.exe IQSY01" + (args.Length == 1 ? ": no screen " + args[0] : ""));
                return 1;
            }
            Application.Run(screen);
            return 0;
        }
    }
}
