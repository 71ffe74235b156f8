using System.Windows.Forms;

namespace PelriRel
{
    /// <summary>Lists the items that failed, e.g. the wave files a receive could not copy.</summary>
    public partial class ErrorList : Form
    {
        public ErrorList()
        {
            InitializeComponent();
        }

        public void Add(string text)
        {
            errorListBox.Items.Add(text);
        }
    }
}
