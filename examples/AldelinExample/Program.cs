/*
 * Command-line sample that picks one library feature by its first argument: parse a MIME mail file
 * and save its attachments, print a source file as highlighted HTML, print a new GUID, or open a
 * data-entry form over an Article table. Main returns 0 after a recognised command and 1 after
 * printing usage. ArticleForm builds its text boxes and four buttons by hand, gives the column
 * list and table name to its base form, and calls the base form's Add, Read, Update and Delete
 * from the buttons.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Aldelin.Data.SqlServer;
using Aldelin.Net.Mail;
using Aldelin.Windows.Forms;
using BlogWriter.Core.Public;
using BlogWriter.Core.Text;

namespace AldelinExample
{
    /// <summary>
    /// Shows the library calls:
    ///   AldelinExample mail FILE.eml FOLDER   subject, from, to, date and body; attachments saved to FOLDER
    ///   AldelinExample code FILE              the source file as highlighted HTML
    ///   AldelinExample guid                   a new GUID
    ///   AldelinExample form                   a CRUD form on the Article table of aldelin-example.db
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // A missing first argument becomes an empty command, which falls through to the usage
            // message.
            string command = args.Length > 0 ? args[0] : "";
            // Each command also checks its exact argument count, e.g. "mail a.eml" without a
            // folder prints usage.
            if (command == "mail" && args.Length == 3)
            {
                MimeHelper mail = new MimeHelper(File.ReadAllText(args[1]));
                Console.WriteLine("Subject: " + mail.Subject);
                Console.WriteLine("From: " + mail.From);
                Console.WriteLine("To: " + mail.To);
                Console.WriteLine("Date: " + mail.SendDate);
                Console.WriteLine("Body: " + mail.Body);
                // Creating the folder does nothing if it already exists; its full path is passed
                // to SaveAttachment, and the return value is printed.
                Directory.CreateDirectory(args[2]);
                Console.WriteLine("Attachments: " + mail.SaveAttachment(Path.GetFullPath(args[2])));
            }
            else if (command == "code" && args.Length == 2)
            {
                Console.WriteLine(new CodeHighlighter().Convert(File.ReadAllText(args[1])));
            }
            else if (command == "guid")
            {
                Console.WriteLine(Function.GetGuid());
            }
            else if (command == "form")
            {
                // The table is created if it is missing before the form opens; IF NOT EXISTS and
                // AUTOINCREMENT are SQLite syntax, so the configured provider must accept that
                // dialect.
                DbHelperSQL.ExecuteSql("CREATE TABLE IF NOT EXISTS [Article] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [Title] TEXT, [Body] TEXT)");
                Application.Run(new ArticleForm());
            }
            else
            {
                Console.WriteLine("usage: AldelinExample mail FILE.eml FOLDER | code FILE | guid | form");
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// The text boxes Title and Body are the columns of the Article table.
    /// </summary>
    class ArticleForm : DataBaseTableOperationBaseForm
    {
        private TextBox Id = new TextBox();

        public ArticleForm()
        {
            Text = "Article";
            ClientSize = new System.Drawing.Size(360, 120);
            int top = 10;
            // Rows are 28 pixels apart, and each box's Name is set to its label. Only the Id box
            // is kept in a field, so the button handlers can read it.
            foreach (string name in new[] { "Title", "Body", "Id" })
            {
                Label label = new Label();
                label.Text = name;
                label.SetBounds(10, top + 3, 50, 20);
                TextBox box = name == "Id" ? Id : new TextBox();
                box.Name = name;
                box.SetBounds(70, top, 280, 21);
                Controls.Add(label);
                Controls.Add(box);
                top += 28;
            }
            AddButton("add", 10, delegate { Add(); });
            // Read and Update parse the Id text as an int, so non-numeric text throws
            // FormatException; Delete passes the text as it is.
            AddButton("read", 95, delegate { Read(int.Parse(Id.Text)); });
            AddButton("update", 180, delegate { Update(int.Parse(Id.Text)); });
            AddButton("delete", 265, delegate { Delete(Id.Text); });
            // The column names match the Name of the Title and Body boxes.
            Columns = "Title,Body";
            DataBaseTable = "Article";
        }

        private void AddButton(string text, int left, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            // All buttons share one row at y=92, with the left edges 85 pixels apart as passed in
            // by the constructor.
            button.SetBounds(left, 92, 80, 23);
            button.Click += click;
            Controls.Add(button);
        }
    }
}
