using System.Windows.Forms;

namespace isAdmin
{
    public class frm_checkForAdmin : Form
    {
        /// <summary>
        /// DESCRIPTION: Checks for the Administrator role and says the result.
        /// </summary>
        public frm_checkForAdmin()
        {
            Text = "isAdmin";
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = isAdmin.check() ? "You are an administrator." : "You are not an administrator."
            });
        }
    }
}
