/*
 * Puts the command-line arguments into a ConsoleListBox at column 2, row 1, then reads keys until
 * Enter prints the selected item and exits, or until every item has been deleted.
 */
using System;

namespace ConsoleApplication1
{
    class Program
    {
        /// <summary>
        /// Show a listbox of the arguments and drive it from the keyboard.
        /// </summary>
        static void Main(string[] args)
        {
            Console.Clear();

            ConsoleListBox listBox = new ConsoleListBox();
            listBox.Left = 2;
            listBox.Top = 1;
            listBox.Width = 24;
            listBox.Height = 5;

            foreach (string arg in args)
            {
                listBox.Items.Add(arg);
            }

            // With no arguments the loop never runs and the program ends on the cleared screen;
            // deleting the last item ends it here too.
            while (listBox.Items.Count > 0)
            {
                // ReadKey(true) keeps the key from echoing over the drawn box; keys without a case
                // are ignored.
                switch (Console.ReadKey(true).Key)
                {
                    case ConsoleKey.UpArrow:
                        listBox.CurrentIndex -= 1;
                        break;
                    case ConsoleKey.DownArrow:
                        listBox.CurrentIndex += 1;
                        break;
                    case ConsoleKey.LeftArrow:
                        listBox.ScrollPosition -= 1;
                        break;
                    case ConsoleKey.RightArrow:
                        listBox.ScrollPosition += 1;
                        break;
                    case ConsoleKey.Delete:
                        listBox.Items.RemoveAt(listBox.CurrentIndex);
                        break;
                    case ConsoleKey.Enter:
                        Console.WriteLine(listBox.CurrentItem);
                        return;
                }
            }
        }
    }
}
