/*
 * Runs a Windows Forms message loop until the MyForm window closes.
 */
using System.Windows.Forms;

namespace ConsoleApplication5
{
    class Program
    {
        static void Main(string[] args)
        {
            Application.Run(new MyForm());
        }
    }
}
