/*
 * An in-place editor for a ListView subitem, or for a rectangle on a form, that reports the edited
 * text through FinishEdit. Construction positions, sizes and focuses the box and keeps the
 * starting text. Enter or losing focus returns the current text, and Escape returns the starting
 * text. The isFinished flag lets only the first of these hide the box and raise the event.
 * GetSubitemIndex maps a click's x to the column under it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PelriRel
{
    public class ListViewEdit : TextBox
    {
        public class EditEventArgs : EventArgs
        {
            public string EditText = "";
        }

        public delegate void EditEventHandler(object sender,EditEventArgs e);
        public event EditEventHandler FinishEdit;

        private bool isFinished = false;
        /// <summary>
        /// Holds the starting text until Finish replaces it; Escape passes this saved text back.
        /// </summary>
        private EditEventArgs args = new EditEventArgs();
        /// <summary>
        /// The left edge is the sum of the widths of the columns before subitemIndex. The top sits
        /// one pixel above the item, and the size matches the subitem's bounds.
        /// </summary>
        public ListViewEdit(ListView parent, ListViewItem item, int subitemIndex)
        {
            args.EditText = item.SubItems[subitemIndex].Text;
            int posX = 0;
            for(int i = 0; i < subitemIndex;i++)
            {
                posX += parent.Columns[i].Width;
            }
            int sizeX =  item.SubItems[subitemIndex].Bounds.Width;
            int sizeY =  item.SubItems[subitemIndex].Bounds.Height;
            this.Parent = parent;
            this.Location = new Point(posX,item.Position.Y-1);
            this.Size = new Size(sizeX,sizeY);
            this.Text = item.SubItems[subitemIndex].Text;
            this.LostFocus += new EventHandler(textbox_LostFocus);
            this.KeyDown += new KeyEventHandler(textbox_KeyDown);
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(textbox_PreviewKeyDown);
            this.Focus();
        }

        public ListViewEdit(Form parent, Rectangle rect, string editText)
        {
            args.EditText = editText;
            int posX = rect.X;
            int sizeX = rect.Width;
            int sizeY = rect.Height;
            this.Parent = parent;
            this.Location = new Point(posX, rect.Y - 1);
            this.Size = new Size(sizeX, sizeY);
            this.Text = editText;
            this.LostFocus += new EventHandler(textbox_LostFocus);
            this.KeyDown += new KeyEventHandler(textbox_KeyDown);
            this.PreviewKeyDown += new PreviewKeyDownEventHandler(textbox_PreviewKeyDown);
            this.Focus();
        }

        private void Finish(string newText)
        {
            if(!isFinished)
            {
                // Set before Hide, because hiding the focused box can raise LostFocus and call
                // Finish again. FinishEdit is invoked directly, so a handler must be attached
                // first.
                isFinished = true;
                this.Hide();
                args.EditText = newText;
                FinishEdit(this,args);
            }
        }

        private void textbox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                // Marks Enter and Escape as input keys, so KeyDown receives them rather than the
                // form handling them as dialog keys.
                e.IsInputKey = true;
            }
        }

        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                Finish(this.Text);
            }
            else if(e.KeyCode == Keys.Escape)
            {
                Finish(args.EditText);
            }
        }

        private void textbox_LostFocus(object sender, EventArgs e)
        {
            Finish(this.Text);
        }

        /// <summary>
        /// Adds column widths until the running total passes x. With widths 100, 80 and 60, x = 150
        /// gives 1, and so does x = 100. An x past all columns gives the last index, and no columns
        /// gives -1.
        /// </summary>
        public static int GetSubitemIndex(ListView listView, int x)
        {
            int w = 0;
            int subitemIndex = -1;
            for (int i = 0; i < listView.Columns.Count; i++)
            {
                if (w > x)
                {
                    break;
                }
                w += listView.Columns[i].Width;
                subitemIndex++;
            }
            return subitemIndex;
        }
    }
}
