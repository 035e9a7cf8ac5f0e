/*
 * Shows a small dialog that asks for a time of day. The constructor sets the caption and prompt
 * and presets the picker to 23:00. Accepting stores the picked hour and minute in SelectedTime and
 * closes with OK. Aborting closes with Abort and leaves SelectedTime unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RechnungsChecker
{
   public class SelectTimeForm : Form
   {
      #region Eigenschaften

      public TimeSpan SelectedTime { get; set; }

      #endregion
      #region Konstruktor

      public SelectTimeForm(string title, string text)
      {
         InitializeComponent();
         Text = title;
         LabelText.Text = text;
         DateTimePickerTimeStamp.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 0, 0);
      }

      #endregion
      #region Event-Handler

      private void ButtonAccept_Click(object sender, EventArgs e)
      {
         // Only hour and minute count, so seconds and the date are dropped; for example, 23:00
         // becomes a span of 23 hours.
         SelectedTime = TimeSpan.FromHours(DateTimePickerTimeStamp.Value.Hour).Add(TimeSpan.FromMinutes(DateTimePickerTimeStamp.Value.Minute));
         DialogResult = DialogResult.OK;
      }

      private void ButtonAbort_Click(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Abort;
      }

      #endregion
      #region interne Methoden

      protected override void Dispose(bool disposing)
      {
         // InitializeComponent never assigns components, so it can still be null here.
         if(disposing && components != null) components.Dispose();
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectTimeForm));
         DateTimePickerTimeStamp = new DateTimePicker();
         ButtonAbort = new Button();
         ButtonAccept = new Button();
         LabelText = new Label();
         SuspendLayout();
         // 
         // DateTimePickerTimeStamp
         // 
         DateTimePickerTimeStamp.CustomFormat = "HH:mm";
         DateTimePickerTimeStamp.Format = DateTimePickerFormat.Custom;
         DateTimePickerTimeStamp.Location = new Point(12, 54);
         DateTimePickerTimeStamp.Name = "DateTimePickerTimeStamp";
         DateTimePickerTimeStamp.ShowUpDown = true;
         DateTimePickerTimeStamp.Size = new Size(267, 23);
         DateTimePickerTimeStamp.TabIndex = 0;
         // 
         // ButtonAbort
         // 
         ButtonAbort.Location = new Point(12, 83);
         ButtonAbort.Name = "ButtonAbort";
         ButtonAbort.Size = new Size(75, 23);
         ButtonAbort.TabIndex = 1;
         ButtonAbort.Text = "Abbrechen";
         ButtonAbort.UseVisualStyleBackColor = true;
         ButtonAbort.Click += ButtonAbort_Click;
         // 
         // ButtonAccept
         // 
         ButtonAccept.Location = new Point(194, 83);
         ButtonAccept.Name = "ButtonAccept";
         ButtonAccept.Size = new Size(85, 23);
         ButtonAccept.TabIndex = 2;
         ButtonAccept.Text = "Übernehmen";
         ButtonAccept.UseVisualStyleBackColor = true;
         ButtonAccept.Click += ButtonAccept_Click;
         // 
         // LabelText
         // 
         LabelText.Location = new Point(12, 9);
         LabelText.Name = "LabelText";
         LabelText.Size = new Size(267, 42);
         LabelText.TabIndex = 3;
         LabelText.Text = "Wählen Sie die Uhrzeit aus zu der \r\ndie Aufgabe ausgeführt werden soll.";
         // 
         // SelectTimeForm
         // 
         AcceptButton = ButtonAccept;
         AutoScaleDimensions = new SizeF(7F, 15F);
         AutoScaleMode = AutoScaleMode.Font;
         ClientSize = new Size(291, 116);
         Controls.Add(LabelText);
         Controls.Add(ButtonAccept);
         Controls.Add(ButtonAbort);
         Controls.Add(DateTimePickerTimeStamp);
         FormBorderStyle = FormBorderStyle.FixedToolWindow;
         Icon = (Icon)resources.GetObject("$this.Icon");
         Name = "SelectTimeForm";
         Text = "Aufgabenplanung Ausführungszeit";
         ResumeLayout(false);
      }

      private System.ComponentModel.IContainer components;
      private DateTimePicker DateTimePickerTimeStamp;
      private Button ButtonAbort;
      private Button ButtonAccept;
      private Label LabelText;

      #endregion
   }
}
