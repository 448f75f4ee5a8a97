/*
 * Stand-in for the sign-in check (PasswordCheck) that Einstellungen → Programm asks before login
 * protection is switched on or off. The program keeps no password to check against, so this
 * stand-in shows the prompt and refuses every answer: the protection setting stays as it is.
 */
using System.Windows.Forms;
using EASYBUSCommands;

namespace EBS20MPreRelease
{
    public class PasswordCheck : Form
    {
        public PasswordCheck(Sprache param_SystemLanguage, string param_str_XMLPathAndFileName)
        {
            TextBox tb_Passwort = new TextBox();
            tb_Passwort.UseSystemPasswordChar = true;
            tb_Passwort.Dock = DockStyle.Top;
            Button b_OK = new Button();
            b_OK.Text = "OK";
            b_OK.Dock = DockStyle.Bottom;
            b_OK.Click += (sender, e) => { DialogResult = DialogResult.Cancel; };
            Controls.Add(tb_Passwort);
            Controls.Add(b_OK);
            AcceptButton = b_OK;
            Size = new System.Drawing.Size(260, 110);
        }
    }
}
