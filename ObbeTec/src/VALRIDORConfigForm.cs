/*
 * Shows what the last analysis left in the static Options (object count, newest output message,
 * progress value) and lets the user pick an image, run the analysis again or save the settings.
 * The constructor sets up the controls, copies those values in, and points Options.form at this
 * window while the modal dialog is open. Picking an image stores its folder and file name in
 * Options for the next Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ObbeTec
{
    /// <summary>
    /// Janela do modo -gui: mostra o andamento da análise (operação, progresso e número de objetos),
    /// abre uma imagem, analisa de novo e salva a configuração. Fica aberta até ser fechada.
    /// </summary>
    public class VALRIDORConfigForm : Form
    {
        public TextBox numberObjsTB = new TextBox();
        public ProgressBar progressBar = new ProgressBar();
        public Label operationLabel = new Label();
        public Button openButton = new Button(), runButton = new Button(), saveButton = new Button();

        /// <summary>
        /// ShowDialog blocks inside the constructor, so construction returns only after the window
        /// is closed.
        /// </summary>
        public VALRIDORConfigForm(ObbeTec gRes)
        {
            Text = "VALRIDOR";
            ClientSize = new Size(430, 105);
            numberObjsTB.ReadOnly = true;
            numberObjsTB.SetBounds(10, 10, 80, 20);
            progressBar.SetBounds(100, 10, 320, 20);
            operationLabel.SetBounds(10, 40, 410, 20);
            openButton.Text = "Open";
            openButton.SetBounds(10, 70, 80, 25);
            openButton.Click += OpenClick;
            runButton.Text = "Run";
            runButton.SetBounds(100, 70, 80, 25);
            runButton.Click += (sender, e) => gRes.Run();
            saveButton.Text = "Save";
            saveButton.SetBounds(190, 70, 80, 25);
            saveButton.Click += (sender, e) =>
            {
                // The name is relative, so the file is written to the current working directory.
                Options.SaveConfig("VALRIDOR_options.xml");
                operationLabel.Text = "Settings saved to VALRIDOR_options.xml";
            };
            Controls.AddRange(new Control[] { numberObjsTB, progressBar, operationLabel, openButton, runButton, saveButton });

            // show what the run made before the window left, then wait until it is closed
            Options.form = this;
            numberObjsTB.Text = Options.numberObj.ToString();
            // When outputMsg is empty the label is blank; with three messages it shows index 2.
            operationLabel.Text = Options.outputMsg.Count > 0 ? Options.outputMsg[Options.outputMsg.Count - 1] : "";
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, by
            // default 0 to 100.
            progressBar.Value = Options.progressBar;
            ShowDialog();
            Options.form = null;
        }

        void OpenClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.tif;*.tiff;*.png;*.bmp;*.jpg";
                // On cancel, pathName and fileName keep their previous values.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                // For C:\data\a.png this stores C:\data here and a.png below.
                Options.pathName = Path.GetDirectoryName(dialog.FileName);
                Options.fileName = Path.GetFileName(dialog.FileName);
                operationLabel.Text = dialog.FileName;
            }
        }
    }
}
