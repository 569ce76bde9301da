using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace ConsoleApplication1
{
    public class ConsoleListBox
    {
        /// <summary>
        /// Register the code pages so that Show can get the shift-jis encoding.
        /// </summary>
        static ConsoleListBox()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public ConsoleListBox()
        {
            items = new ConsoleListBoxItemCollection(this);
        }

        /// <summary>
        /// Show the listbox.
        /// </summary>
        public void Show()
        {
            if (items.Count > 0)
            {
                Show(0);
            }
        }

        // The start point to show this listbox.
        private int startIndex;
        /// <summary>
        /// startIndex is the first item shown in the top row; it is stored so later redraws keep
        /// the same scroll.
        /// </summary>
        private void Show(int startIndex)
        {
            // For handling multi-byte character correctlly.
            Encoding.GetEncoding("shift-jis");

            // An empty list gives a start row of -1 from Remove and RemoveAt; the top row is 0.
            startIndex = Math.Max(startIndex, 0);
            this.startIndex = startIndex;

            // Set initial point.
            Console.CursorLeft = this.Left;
            Console.CursorTop = this.Top;

            // The whole box area is blanked first so rows left from a longer previous list do not
            // remain.
            for (int i = 0; i < this.Height; i++)
            {
                Console.WriteLine(new string(' ', this.Width));
                Console.CursorLeft = this.Left;
            }

            // display the contents of this listbox.
            Console.CursorLeft = this.Left;
            Console.CursorTop = this.Top;

            for (int i = 0;
                i < Math.Min(this.Height, items.Count - startIndex); i++)
            {
                // Line breaks are stripped so each item always takes exactly one console row;
                // otherwise a multi-line item would push later rows down and out of the box.
                string s = items[i + startIndex].ToString()
                    .Replace("\n", "").Replace("\r", "");

                // The marker column takes 4 cells: the brackets plus one full-width glyph. The
                // selected row gets "■", every other row a full-width space, so text stays aligned
                // in both cases.
                Console.Write("[" + ((startIndex + i == this.CurrentIndex)
                    ? "■" : "　") + "]");

                // beg is clamped to the string length so Substring never throws on short items;
                // with scrollPosition 10 and "abc", beg is 3 and the row shows only padding.
                int beg = Math.Min(this.scrollPosition, s.Length);
                // Text is cut and padded to Width - 4 so the row fills the box after the marker;
                // with Width 20 each item shows at most 16 chars.
                Console.WriteLine(s.Substring(beg,
                    Math.Min(this.Width - 4, s.Length - beg)).PadRight(
                    this.Width - 4));

                Console.CursorLeft = this.Left;
            }

            // The cursor is left just below the box so later console output does not overwrite it.
            Console.SetCursorPosition(this.Left, this.Top + this.Height);
        }

        /// <summary>
        /// Get or set the y-coodinate of the window's first row.
        /// </summary>
        public int Top
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the x-coodinater of the window's leftmost position.
        /// </summary>
        public int Left
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the width of the window.
        /// </summary>
        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// Get or set the height of the window.
        /// </summary>
        public int Height
        {
            get;
            set;
        }

        private int scrollPosition = 0;

        /// <summary>
        /// Get or set position to show items.
        /// </summary>
        public int ScrollPosition
        {
            get
            {
                return this.scrollPosition;
            }
            // Negative values are clamped to 0; the list is redrawn at once with the new
            // horizontal offset.
            set
            {
                if (value < 0)
                {
                    this.scrollPosition = 0;
                }
                else
                {
                    this.scrollPosition = value;
                }

                this.Show(this.startIndex);
            }
        }

        private class ConsoleListBoxItemCollection: IList
        {
            private ConsoleListBox consoleListBox;
            private ArrayList arrayList = new ArrayList();

            public ConsoleListBoxItemCollection(ConsoleListBox consoleListBox)
            {
                this.consoleListBox = consoleListBox;
            }

            /// <summary>
            /// Adding an item redraws at the current startIndex; if nothing was selected yet (-1),
            /// the first item becomes selected, and that setter redraws again.
            /// </summary>
            public int Add(object value)
            {
                int index = arrayList.Add(value);
                consoleListBox.Show(this.consoleListBox.startIndex);

                if (this.consoleListBox.CurrentIndex == -1)
                {
                    this.consoleListBox.CurrentIndex = 0;
                }

                return index;
            }

            /// <summary>
            /// Clearing sets the selection to -1 before Show; with no items Show draws nothing, so
            /// old rows stay on screen.
            /// </summary>
            public void Clear()
            {
                this.arrayList.Clear();
                this.consoleListBox.CurrentIndex = -1;
                this.consoleListBox.Show();
            }

            public bool Contains(object value)
            {
                return this.arrayList.Contains(value);
            }

            public int IndexOf(object value)
            {
                return this.arrayList.IndexOf(value);
            }

            /// <summary>
            /// Insert keeps the same item selected by shifting the index when the insertion is at
            /// or before it; into an empty list, like Add, it selects the first item; otherwise
            /// the view is redrawn from the current start row.
            /// </summary>
            public void Insert(int index, object value)
            {
                this.arrayList.Insert(index, value);

                if (this.consoleListBox.CurrentIndex >= index)
                {
                    this.consoleListBox.CurrentIndex += 1;
                }
                else if (this.consoleListBox.CurrentIndex == -1)
                {
                    this.consoleListBox.CurrentIndex = 0;
                }
                else
                {
                    this.consoleListBox.Show(this.consoleListBox.startIndex);
                }
            }


            public bool IsFixedSize
            {
                get
                {
                    return arrayList.IsFixedSize;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return this.arrayList.IsReadOnly;
                }
            }

            /// <summary>
            /// After removal, a selection after the removed item moves up with it so the same item
            /// stays selected; a selection past the new end is clamped to the last item; otherwise
            /// the view is redrawn from a start row no later than the last item.
            /// </summary>
            public void Remove(object value)
            {
                int index = this.arrayList.IndexOf(value);
                this.arrayList.Remove(value);

                if (index != -1 && index < this.consoleListBox.CurrentIndex)
                {
                    this.consoleListBox.CurrentIndex -= 1;
                }
                else if (this.consoleListBox.CurrentIndex >
                    this.arrayList.Count - 1)
                {
                    this.consoleListBox.CurrentIndex =
                        this.arrayList.Count - 1;
                }
                else
                {
                    this.consoleListBox.Show(Math.Min(
                        this.consoleListBox.startIndex,
                        this.arrayList.Count - 1));
                }
            }
            /// <summary>
            /// -1 is ignored so a result of IndexOf for a missing item can be passed straight in.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index == -1)
                {
                    return;
                }

                this.arrayList.RemoveAt(index);

                // The selection moves up with the removal so the same item stays selected; the
                // CurrentIndex setter clamps and redraws.
                if (this.consoleListBox.CurrentIndex >= index)
                {
                    this.consoleListBox.CurrentIndex -= 1;
                }
                else
                {
                    this.consoleListBox.Show(Math.Min(
                        this.consoleListBox.startIndex,
                        this.arrayList.Count - 1));
                }
                    
            }

            public object this[int index]
            {
                get
                {
                    return this.arrayList[index];
                }
                set
                {
                    this.arrayList[index] = value;
                    this.consoleListBox.Show(this.consoleListBox.startIndex);
                }
            }
            public void CopyTo(Array array, int index)
            {
                this.arrayList.CopyTo(array, index);
            }

            public int Count
            {
                get
                {
                    return this.arrayList.Count;
                }
            }

            public bool IsSynchronized
            {
                get
                {
                    return this.arrayList.IsSynchronized;
                }
            }


            public object SyncRoot
            {
                get
                {
                    return this.arrayList.SyncRoot;
                }
            }

            public IEnumerator GetEnumerator()
            {
                return this.arrayList.GetEnumerator();
            }
        }

        private ConsoleListBoxItemCollection items;
        /// <summary>
        /// Get list of items in this list.
        /// </summary>
        public IList Items
        {
            get
            {
                return this.items;
            }
        }

        private int currentIndex = -1;

        /// <summary>
        /// Get or set the index of current selected item.
        /// </summary>
        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
            // Out-of-range values are clamped rather than rejected: negatives go to 0 (or -1 when
            // empty), too-large values go to the last item. Every assignment redraws.
            set
            {
                // Check the range of assigned value.
                if (value < 0)
                {
                    if (this.items.Count == 0)
                    {
                        this.currentIndex = -1;
                    }
                    else
                    {
                        this.currentIndex = 0;
                    }
                }
                else if (0 <= value && value <= this.items.Count - 1)
                {
                    this.currentIndex = value;
                }
                else
                {
                    this.currentIndex = Math.Max(0, this.items.Count - 1);
                }

                // The visible window is moved just enough to contain the selection: above it, the
                // selection becomes the top row; below it, it becomes the bottom row. With Height
                // 5 and index 7, rows 3..7 are drawn.
                if (this.currentIndex < this.startIndex)
                {
                    Show(Math.Max(this.currentIndex, 0));
                }
                else if (this.startIndex <= this.currentIndex &&
                         this.currentIndex < this.startIndex + this.Height)
                {
                    Show(this.startIndex);
                }
                else
                {
                    Show(this.currentIndex - this.Height + 1);
                }
            }
        }

        /// <summary>
        /// The object of current item.
        /// If you assign the object, set the CurrentIndex of the value
        /// that items.IndexOf(value).
        /// </summary>
        public object CurrentItem
        {
            // With no items CurrentIndex is -1 and this indexer throws.
            get
            {
                return items[this.CurrentIndex];
            }
            // A value not in the list gives IndexOf -1, which the setter turns into 0 or -1.
            set
            {
                this.CurrentIndex = this.items.IndexOf(value);
            }
        }

    }
}
