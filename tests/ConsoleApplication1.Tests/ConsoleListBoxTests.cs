/*
 * xUnit tests capture what ConsoleListBox writes by pointing Console.Out at a StringWriter before
 * each test. NewBox builds a box 12 wide and discards the output of its item adds. Rows returns
 * and clears what was written since the last call, so each assertion sees only the redraw caused
 * by the step before it.
 */
using System;
using System.IO;
using Xunit;

namespace ConsoleApplication1.Tests
{
    /// <summary>
    /// Reads what ConsoleListBox draws; Console.Out is global, so every test that swaps it stays
    /// in this one class. With the output redirected the cursor moves do nothing, so each redraw
    /// writes Height blank rows, then the item rows.
    /// </summary>
    public class ConsoleListBoxTests
    {
        /// <summary>
        /// One blank row at the box's Width of 12.
        /// </summary>
        private const string Blank = "            ";

        private StringWriter output = new StringWriter();

        public ConsoleListBoxTests()
        {
            Console.SetOut(this.output);
        }

        private ConsoleListBox NewBox(int height, params string[] items)
        {
            ConsoleListBox box = new ConsoleListBox();
            box.Width = 12;
            box.Height = height;

            foreach (string item in items)
            {
                box.Items.Add(item);
            }

            this.Rows();
            return box;
        }

        /// <summary>
        /// The rows written since the last call.
        /// </summary>
        private string[] Rows()
        {
            // RemoveEmptyEntries drops the empty piece after the final newline.
            string[] rows = this.output.ToString().Split(
                new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Clearing the builder keeps later calls from seeing old rows.
            this.output.GetStringBuilder().Clear();
            return rows;
        }

        [Fact]
        public void ShowDrawsMarkedRowsCutAndPaddedToWidth()
        {
            ConsoleListBox box = this.NewBox(3, "apple", "a very long item", "two\nlines");

            box.Show();

            // The square marks the current item; text is cut to fit the width, and the newline in
            // "two\nlines" is dropped.
            Assert.Equal(new string[] { Blank, Blank, Blank,
                "[■]apple   ", "[　]a very l", "[　]twolines" }, this.Rows());
        }

        [Fact]
        public void CurrentIndexIsClampedAndScrollsTheRows()
        {
            ConsoleListBox box = this.NewBox(3, "i0", "i1", "i2", "i3", "i4", "i5");

            // Selecting index 4 of six items in a three-row box scrolls so the selected row is
            // last, showing i2 to i4.
            box.CurrentIndex = 4;
            Assert.Equal(new string[] { Blank, Blank, Blank,
                "[　]i2      ", "[　]i3      ", "[■]i4      " }, this.Rows());

            // Out-of-range values clamp: 99 to 5, the last index, and -5 to 0.
            box.CurrentIndex = 99;
            Assert.Equal(5, box.CurrentIndex);

            this.Rows();
            box.CurrentIndex = -5;
            Assert.Equal(0, box.CurrentIndex);
            Assert.Equal(new string[] { Blank, Blank, Blank,
                "[■]i0      ", "[　]i1      ", "[　]i2      " }, this.Rows());
        }

        [Fact]
        public void ItemsEditsKeepTheSelection()
        {
            ConsoleListBox box = this.NewBox(4, "apple", "banana");
            Assert.Equal(0, box.CurrentIndex);

            box.Items.Insert(0, "cherry");
            Assert.Equal("apple", box.CurrentItem);

            // RemoveAt(-1) is expected to be ignored, leaving three items and apple still selected
            // at index 1.
            box.Items.RemoveAt(-1);
            Assert.Equal(3, box.Items.Count);
            Assert.Equal(1, box.CurrentIndex);

            box.CurrentIndex = 2;
            // With cherry, apple, banana, removing the selected last item moves the selection to
            // index 1.
            box.Items.Remove("banana");
            Assert.Equal(1, box.CurrentIndex);

            box.Items.Clear();
            // An empty list reports -1, and the first insert after that selects index 0.
            Assert.Equal(-1, box.CurrentIndex);
            Assert.Empty(box.Items);

            box.Items.Insert(0, "kiwi");
            Assert.Equal(0, box.CurrentIndex);

            box.Items.Add("lime");
            box.Items.Add("mango");
            box.CurrentIndex = 1;
            // With kiwi, lime, mango and lime selected, removing kiwi keeps lime selected.
            box.Items.Remove("kiwi");
            Assert.Equal("lime", box.CurrentItem);
        }

        [Fact]
        public void ItemsEditsRedraw()
        {
            ConsoleListBox box = this.NewBox(4, "apple", "banana");

            box.Items.Insert(2, "cherry");
            Assert.Equal(new string[] { Blank, Blank, Blank, Blank,
                "[■]apple   ", "[　]banana  ", "[　]cherry  " }, this.Rows());

            box.Items[1] = "blueberry";
            // Row 5 is the second item row after the four blank rows.
            Assert.Equal("[　]blueberr", this.Rows()[5]);

            box.Items.Clear();
            this.Rows();
            // Removing a missing item still redraws: four blank rows and no item rows.
            box.Items.Remove("x");
            Assert.Equal(new string[] { Blank, Blank, Blank, Blank }, this.Rows());
        }

        [Fact]
        public void CurrentItemGetsAndSelects()
        {
            ConsoleListBox box = this.NewBox(4, "apple", "banana");
            Assert.Equal("apple", box.CurrentItem);

            box.CurrentItem = "banana";
            Assert.Equal(1, box.CurrentIndex);

            // An item not in the list is expected to select index 0.
            box.CurrentItem = "kiwi";
            Assert.Equal(0, box.CurrentIndex);
        }

        [Fact]
        public void ScrollPositionScrollsTheTextAndKeepsNegativesAsZero()
        {
            ConsoleListBox box = this.NewBox(1, "apple");

            box.ScrollPosition = 2;
            // Scroll 2 drops the first two characters of the text while the marker stays.
            Assert.Equal(new string[] { Blank, "[■]ple     " }, this.Rows());

            box.ScrollPosition = -3;
            Assert.Equal(0, box.ScrollPosition);
        }
    }
}
