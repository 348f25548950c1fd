using System;
using System.Reflection;
using System.Windows.Forms;

namespace Fenvivan
{
    /// <summary>
    /// Plain about box: the product name and version, both read from this assembly.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();

            Assembly assembly = typeof(frmAbout).Assembly;
            this.lblProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            this.lblVersion.Text = "Version " + assembly.GetName().Version;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
