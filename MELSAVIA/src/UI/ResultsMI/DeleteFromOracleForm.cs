/*
 * A Windows Forms tool that deletes test results from the production Oracle database, either for a
 * whole batch on this test bench or for a typed list of water meter numbers. The Start handler
 * reads the form's inputs into fields, checks that a real Oracle connection is available, and then
 * calls one of two delete routines. Each routine opens the shared connection itself, runs all its
 * DELETE statements inside one transaction, and commits or rolls back. It closes the connection
 * before returning. Every step and row count is appended to the activity text box as a running
 * log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Oracle.DataAccess.Client;
using MELSAVIA.Resources;
using MELSAVIA.Rig.Output.DB.AlrenoOracle;
using MELSAVIA.Rig.Sequences;
using CurrentUser = Users.CurrentUser;

namespace MELSAVIA.UI.ResultsMI
{
  public class DeleteFromOracleForm : Form
  {
    /// <summary>
    /// Copies the bench name and id once at construction, so later changes to ProcessData.BenchInfo
    /// are not seen by an open form; the selection fields start empty and are filled on each Start
    /// click.
    /// </summary>
    public DeleteFromOracleForm()
    {
      InitializeComponent();
      testBenchName                                     = ProcessData.BenchInfo.TestBenchName;
      testBenchId                                       = ProcessData.BenchInfo.TestBenchId;
      batchNumber                                       = 0;
      pcbNumbers                                        = new List<string>();
    }

    /// <summary>
    /// Reads the radio buttons and text boxes into the selection fields; it must run before either
    /// delete routine, which read wmType and the parsed values rather than the controls.
    /// </summary>
    private bool GetSelection()
    {
      // Falls through to S640 when neither the iPERL nor the 620 button is checked.
      wmType                                            = iPerlRadioButton.Checked ? WMType.IPerl : s620RadioButton.Checked ? WMType.S620 : WMType.S640;
      deleteBatch                                       = batchRadioButton.Checked;
      // Non-numeric, zero or negative input all leave batchNumber at 0; for example "abc" and "-3"
      // both give 0.
      if (!int.TryParse(batchNrTextBox.Text, out batchNumber) || batchNumber <= 0)
      {
        batchNumber                                     = 0;
      }
      // The list is cleared first so numbers from a previous Start click are not deleted again.
      pcbNumbers.Clear();
      // Separators are comma, semicolon, CR and LF, so a CRLF line break yields an empty entry
      // between them, which the length check then drops.
      foreach (string watermeterNr in waterMetersTextBox.Text.Split(new []{',', ';', '\r', '\n'}))
      {
        string trimmed                                  = watermeterNr.Trim();
        // Only entries exactly 12 characters long after trimming are kept; others are dropped
        // without a message, e.g. "123456789012; 99" keeps only the first number.
        if (trimmed.Length == 12)
        {
          pcbNumbers.Add(trimmed);
        }
      }
      return true;
    } //GetSelection()

    /// <summary>
    /// Runs the whole delete: clears the log, gathers the selection, requires a live Oracle
    /// database, then dispatches on the Batch/Water meters choice.
    /// </summary>
    private void startButton_Click(object sender, EventArgs e)
    {
      activityTextBox.Text                              = string.Empty;
      if (!GetSelection())
      {
        MessageBox.Show("Invalid selection of data to be deleted");
        return;
      }
      // The null check comes first so DebugLevel is never read on a missing database; any mode
      // other than Normal stops here before a connection is touched.
      if (ProcessData.OracleDB == null || ProcessData.OracleDB.DebugLevel != DebugMode.Normal)
      {
        MessageBox.Show("No Oracle database or it is in simulation mode");
        return;
      }
      OracleConnection conn                             = ProcessData.OracleDB.ProductionDB;
      if (conn == null)
      {
        MessageBox.Show("No connection to Oracle database");
        return;
      }
      // This dialog has only an OK button, so it informs the user but cannot cancel the delete
      // that follows.
      MessageBox.Show(string.Format("Výsledky budú zapísané do produkčnej databázy"), Strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
      if (deleteBatch)
      {
        activityTextBox.Text                            = string.Format("Going to delete batch {0}{1}", batchNumber, Environment.NewLine);
        if (!DeleteBatch(conn, batchNumber))
        {
          MessageBox.Show(string.Format("Deleting batch {0} failed", batchNumber));
          return;
        }
      }
      else
      {
        // The meter numbers are logged before the delete so the user sees exactly which parsed
        // entries will be used.
        activityTextBox.Text                            = string.Format("Going to delete water meters:{0}", Environment.NewLine);
        foreach (string watermeterNr in pcbNumbers)
        {
          activityTextBox.Text                         += string.Format("{0}{1}", watermeterNr, Environment.NewLine);
        }
        if (!DeleteWaterMeters(conn, pcbNumbers))
        {
          MessageBox.Show("Deleting iPERL-s failed");
          return;
        }
      }
    }  //startButton_Click

    /// <summary>
    /// Deletes all data for one batch on this bench: it lists the batch's meters and test numbers
    /// with plain reads, then deletes per-meter rows and finally batch-level rows in a single
    /// transaction. It returns false if the connection cannot be opened or any statement throws;
    /// the rollback then undoes every delete already made.
    /// </summary>
    private bool DeleteBatch(OracleConnection conn, int batchNr)
    {
      try
      {
        // The connection comes in closed and is opened here; every return path after this closes
        // it again.
        conn.Open();
      }
      catch (Exception ex)
      {
        activityTextBox.Text                            += string.Format("Cannot open Oracle database: {0}", ex.Message);
        conn.Close();
        return false;
      }

      IList<int> pruefindexes;
      // The meters and their pruefindex values come back as parallel lists, so entry i of one
      // belongs to entry i of the other; they are read before the transaction begins.
      IList<string> watermeters                         = GetListOfWaterMeters(conn, batchNr, out pruefindexes);
      //searching assigned test numbers
      IList<int> testNumbers                            = new List<int>();
      // Bench rows are keyed as 18000 plus the bench id, e.g. bench 5 is stored as 18005; the same
      // key is used in every batch-level query here and in GetListOfWaterMeters.
      OracleCommand command                             = new OracleCommand(@"SELECT pruefungsnr FROM vt_pruefdurchfluss_pd WHERE anbid = :1 AND id_pruefstand = :2 AND id_wzpruefreihe = :3", conn);
      command.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
      command.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Int32, Value = 18000 + testBenchId});
      command.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = batchNr});
      OracleDataReader reader                           = command.ExecuteReader();
      bool foundSomething                               = false;
      while (reader.Read())
      {
        int i                                           = 0;
        int testNumber                                  = reader.GetInt32(i++);
        testNumbers.Add(testNumber);
        activityTextBox.Text                           += string.Format("pruefungsnr = {0} found in table vt_pruefdurchfluss_p, batch = {1}{2}", testNumber, batchNr, Environment.NewLine);
        foundSomething                                  = true;
      }
      reader.Close();

      // An empty result only logs a note; the deletes still run, but with no test numbers the
      // vt_pruefreihe_ist_pd step deletes nothing.
      if (!foundSomething)
      {
        activityTextBox.Text                           += string.Format("Nothing found in table vt_pruefdurchfluss_pd, batch = {0}{1}", batchNr, Environment.NewLine);
      }

      int numberOfRowsDeleted;
      // Everything from here on runs in this one transaction, so a failure on any meter leaves the
      // database as it was before Start.
      OracleTransaction transaction                     = conn.BeginTransaction();
      try
      {
        //for each watermeter
        for (int i = 0; i < watermeters.Count; i++)
        {
          string watermeter                             = watermeters[i];
          // Keeps the last two digits of the stored pruefindex, e.g. 507 gives 7; the deletes
          // below rebuild the index from the current bench id, so rows stored under another
          // bench's prefix are not matched.
          int tester                                    = pruefindexes[i] % 100; 
          foreach (int testNumber in testNumbers)
          {
            //delete from vt_pruefreihe_ist_pd where anbid = :1 AND vt_fernum = :2 AND pruefungsnr = :3 AND pruefindex = :4
            OracleCommand command2                      = new OracleCommand(@"DELETE FROM vt_pruefreihe_ist_pd WHERE anbid = :1 AND vt_fernum = :2 AND pruefungsnr = :3 AND pruefindex = :4", conn);
            command2.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
            command2.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
            command2.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = testNumber});
            // With bench 5 and tester 7 this is 100 * 5 + 7 = 507.
            command2.Parameters.Add(new OracleParameter {ParameterName = "4", OracleDbType = OracleDbType.Int32, Value = 100 * testBenchId + tester});
            numberOfRowsDeleted                         = command2.ExecuteNonQuery();
            activityTextBox.Text                       += string.Format("{0} rows deleted from vt_pruefreihe_ist_pd, pcb# = {1}, test# = {2}{3}", numberOfRowsDeleted, watermeter, testNumber, Environment.NewLine);
          }
          // The vt_ip_zaehler_pindex_pd table is only touched when the iPERL type is selected.
          if (wmType == WMType.IPerl)
          {
            //delete from vt_ip_zaehler_pindex_pd where anbid = :1 AND vt_fernum = :2 AND pruefindex = :3
            OracleCommand command3                      = new OracleCommand(@"DELETE FROM vt_ip_zaehler_pindex_pd WHERE anbid = :1 AND vt_fernum = :2 AND pruefindex = :3", conn);
            command3.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
            command3.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
            command3.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = 100 * testBenchId + tester});
            numberOfRowsDeleted                         = command3.ExecuteNonQuery();
            activityTextBox.Text                       += string.Format("{0} rows deleted from vt_ip_zaehler_pindex_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
          }
          //delete from vt_zaehler_pindex_pd where anbid = :1 AND vt_fernum = :2 AND pruefindex = :3
          OracleCommand command4                        = new OracleCommand(@"DELETE FROM vt_zaehler_pindex_pd WHERE anbid = :1 AND vt_fernum = :2 AND pruefindex = :3", conn);
          command4.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
          command4.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
          command4.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = 100 * testBenchId + tester});
          numberOfRowsDeleted                           = command4.ExecuteNonQuery();
          activityTextBox.Text                         += string.Format("{0} rows deleted from vt_zaehler_pindex_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
          //delete from vt_zaehler_pd where anbid = :1 AND vt_fernum = :2
          OracleCommand command5                        = new OracleCommand(@"DELETE FROM vt_zaehler_pd WHERE anbid = :1 AND vt_fernum = :2", conn);
          command5.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
          command5.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
          numberOfRowsDeleted                           = command5.ExecuteNonQuery();
          activityTextBox.Text                         += string.Format("{0} rows deleted from vt_zaehler_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
        }
        //delete from vt_pruefdurchfluss_pd where anbid = :1 and id_pruefstand = :2 and id_wzpruefreihe = :3
        OracleCommand command6                          = new OracleCommand(@"DELETE FROM vt_pruefdurchfluss_pd WHERE anbid = :1 AND id_pruefstand = :2 AND id_wzpruefreihe = :3", conn);
        command6.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
        command6.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Int32, Value = 18000 + testBenchId});
        command6.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = batchNr});
        numberOfRowsDeleted                             = command6.ExecuteNonQuery();
        activityTextBox.Text                           += string.Format("{0} rows deleted from vt_pruefdurchfluss_pd, batchNr# = {1}{2}", numberOfRowsDeleted, batchNr, Environment.NewLine);
        //delete from vt_pruefreihe_pd where anbid = :1 and id_pruefstand = :2 and id_wzpruefreihe = :3
        OracleCommand command7                          = new OracleCommand(@"DELETE FROM vt_pruefreihe_pd WHERE anbid = :1 AND id_pruefstand = :2 AND id_wzpruefreihe = :3", conn);
        command7.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
        command7.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Int32, Value = 18000 + testBenchId});
        command7.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = batchNr});
        numberOfRowsDeleted                             = command7.ExecuteNonQuery();
        activityTextBox.Text                           += string.Format("{0} rows deleted from vt_pruefreihe_pd, batchNr# = {1}{2}", numberOfRowsDeleted, batchNr, Environment.NewLine);
        // Commit comes before Close so the deletes are made permanent; the success line is added
        // only after both.
        transaction.Commit();
        conn.Close();
        activityTextBox.Text                           += string.Format("Successfully completed");
        return true;
      }
      catch (Exception ex)
      {
        // Rollback undoes every delete made so far in this call, so no batch is left half deleted.
        transaction.Rollback();
        conn.Close();
        activityTextBox.Text                           += string.Format("Transaction failed: {0}{1}", ex.Message, Environment.NewLine);
        return false;
      }
    }  //DeleteBatch

    /// <summary>
    /// Get list of iPerls
    /// </summary>
    private IList<string> GetListOfWaterMeters(OracleConnection conn, int batchNr, out IList<int> pruefindexes)
    {
      IList<string> watermeters                         = new List<string>();
      pruefindexes                                      = new List<int>();
      OracleCommand command                             = new OracleCommand(@"SELECT vt_fernum, pruefindex FROM vt_zaehler_pindex_pd WHERE anbid = :1 AND id_pruefstand = :2 AND id_wzpruefreihe = :3", conn);
      command.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
      command.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Int32, Value = 18000 + testBenchId});
      command.Parameters.Add(new OracleParameter {ParameterName = "3", OracleDbType = OracleDbType.Int32, Value = batchNr});
      OracleDataReader reader                           = command.ExecuteReader();
      activityTextBox.Text                             += string.Format("Water meters:{0}", Environment.NewLine);
      while (reader.Read())
      {
        int i                                           = 0;
        // Columns are read by position, so vt_fernum must stay first and pruefindex second in the
        // SELECT.
        string watermeter                               = reader.GetString(i++);
        watermeters.Add(watermeter);
        pruefindexes.Add(reader.GetInt32(i++));
        activityTextBox.Text                           += string.Format("{0}, ", watermeter);
      }
      reader.Close();
      activityTextBox.Text                             += Environment.NewLine;
      activityTextBox.Text                             += Environment.NewLine;
      return watermeters;
    } //GetListOfWaterMeters

    /// <summary>
    /// Deletes each listed meter's rows by meter number alone, across all benches and batches for
    /// this producer, in one transaction; an empty list commits with nothing deleted. It returns
    /// false if opening fails or any statement throws, after rolling back.
    /// </summary>
    private bool DeleteWaterMeters(OracleConnection conn, IList<string> waterMeters)
    {
      try
      {
        conn.Open();
      }
      catch (Exception ex)
      {
        activityTextBox.Text                           += string.Format("Cannot open Oracle database: {0}", ex.Message);
        conn.Close();
        return false;
      }
      // The transaction covers every meter in the list, so a failure on a later meter also undoes
      // the deletes for earlier ones.
      OracleTransaction transaction                     = conn.BeginTransaction();
      try
      {
        //for each watermeter
        for (int i = 0; i < waterMeters.Count; i++)
        {
          int numberOfRowsDeleted;
          string watermeter                             = waterMeters[i];
          //delete from vt_pruefreihe_ist_pd where anbid = :1 AND vt_fernum = :2
          OracleCommand command2                        = new OracleCommand(@"DELETE FROM vt_pruefreihe_ist_pd WHERE anbid = :1 AND vt_fernum = :2", conn);
          command2.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
          command2.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
          numberOfRowsDeleted                           = command2.ExecuteNonQuery();
          activityTextBox.Text                         += string.Format("{0} rows deleted from vt_pruefreihe_ist_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
          if (wmType == WMType.IPerl)
          {
            //delete from vt_ip_zaehler_pindex_pd where anbid = :1 AND vt_fernum = :2
            OracleCommand command3                      = new OracleCommand(@"DELETE FROM vt_ip_zaehler_pindex_pd WHERE anbid = :1 AND vt_fernum = :2", conn);
            command3.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
            command3.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
            numberOfRowsDeleted                         = command3.ExecuteNonQuery();
            activityTextBox.Text                       += string.Format("{0} rows deleted from vt_ip_zaehler_pindex_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
          }
          //delete from vt_zaehler_pindex_pd where anbid = :1 AND vt_fernum = :2
          OracleCommand command4                        = new OracleCommand(@"DELETE FROM vt_zaehler_pindex_pd WHERE anbid = :1 AND vt_fernum = :2", conn);
          command4.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
          command4.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
          numberOfRowsDeleted                           = command4.ExecuteNonQuery();
          activityTextBox.Text                         += string.Format("{0} rows deleted from vt_zaehler_pindex_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
          //delete from vt_zaehler_pd where anbid = :1 AND vt_fernum = :2
          OracleCommand command5                        = new OracleCommand(@"DELETE FROM vt_zaehler_pd WHERE anbid = :1 AND vt_fernum = :2", conn);
          command5.Parameters.Add(new OracleParameter {ParameterName = "1", OracleDbType = OracleDbType.Int32, Value = Database.ProducerAnbid});
          command5.Parameters.Add(new OracleParameter {ParameterName = "2", OracleDbType = OracleDbType.Varchar2, Value = watermeter});
          numberOfRowsDeleted                           = command5.ExecuteNonQuery();
          activityTextBox.Text                         += string.Format("{0} rows deleted from vt_zaehler_pd, pcb# = {1}{2}", numberOfRowsDeleted, watermeter, Environment.NewLine);
        }
        // Commit happens once after the loop, not per meter.
        transaction.Commit();
        conn.Close();
        activityTextBox.Text                           += string.Format("Successfully completed");
        return true;
      }
      catch (Exception ex)
      {
        transaction.Rollback();
        conn.Close();
        activityTextBox.Text                           += string.Format("Transaction failed: {0}{1}", ex.Message, Environment.NewLine);
        return false;
      }
    }//DeleteWaterMeters

    /// <summary>
    /// When CurrentUser.Restore returns true for this form, the main window is asked to refresh its
    /// user display as the form closes.
    /// </summary>
    private void DeleteFromOracleForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (CurrentUser.Restore(this))
      {
        Program.MainWnd.UpdateUser();
      }
    }

    /// <summary>
    /// Disposes the designer component container when called from Dispose, then lets the base form
    /// release its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: a fixed-height top panel holds the type, mode, batch number, meter list
    /// and Start button, and the bottom panel is the scrolling activity log; Batch and iPERL start
    /// checked.
    /// </summary>
    private void InitializeComponent()
    {
      this.selectWhatToDeleteGroupBox = new System.Windows.Forms.GroupBox();
      this.waterMetersRadioButton = new System.Windows.Forms.RadioButton();
      this.batchRadioButton = new System.Windows.Forms.RadioButton();
      this.waterMetersTextBox = new System.Windows.Forms.TextBox();
      this.startButton = new System.Windows.Forms.Button();
      this.activityGroupBox = new System.Windows.Forms.GroupBox();
      this.activityTextBox = new System.Windows.Forms.TextBox();
      this.wmTypeGroupBox = new System.Windows.Forms.GroupBox();
      this.s640RadioButton = new System.Windows.Forms.RadioButton();
      this.s620RadioButton = new System.Windows.Forms.RadioButton();
      this.iPerlRadioButton = new System.Windows.Forms.RadioButton();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.batchNrTextBox = new System.Windows.Forms.TextBox();
      this.selectWhatToDeleteGroupBox.SuspendLayout();
      this.activityGroupBox.SuspendLayout();
      this.wmTypeGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // selectWhatToDeleteGroupBox
      // 
      this.selectWhatToDeleteGroupBox.Controls.Add(this.waterMetersRadioButton);
      this.selectWhatToDeleteGroupBox.Controls.Add(this.batchRadioButton);
      this.selectWhatToDeleteGroupBox.Location = new System.Drawing.Point(117, 16);
      this.selectWhatToDeleteGroupBox.Name = "selectWhatToDeleteGroupBox";
      this.selectWhatToDeleteGroupBox.Size = new System.Drawing.Size(134, 110);
      this.selectWhatToDeleteGroupBox.TabIndex = 0;
      this.selectWhatToDeleteGroupBox.TabStop = false;
      this.selectWhatToDeleteGroupBox.Text = "Select what to delete";
      // 
      // waterMetersRadioButton
      // 
      this.waterMetersRadioButton.AutoSize = true;
      this.waterMetersRadioButton.Location = new System.Drawing.Point(16, 45);
      this.waterMetersRadioButton.Name = "waterMetersRadioButton";
      this.waterMetersRadioButton.Size = new System.Drawing.Size(88, 17);
      this.waterMetersRadioButton.TabIndex = 1;
      this.waterMetersRadioButton.Text = "Water meters";
      this.waterMetersRadioButton.UseVisualStyleBackColor = true;
      // 
      // batchRadioButton
      // 
      this.batchRadioButton.AutoSize = true;
      this.batchRadioButton.Checked = true;
      this.batchRadioButton.Location = new System.Drawing.Point(16, 23);
      this.batchRadioButton.Name = "batchRadioButton";
      this.batchRadioButton.Size = new System.Drawing.Size(53, 17);
      this.batchRadioButton.TabIndex = 0;
      this.batchRadioButton.TabStop = true;
      this.batchRadioButton.Text = "Batch";
      this.batchRadioButton.UseVisualStyleBackColor = true;
      // 
      // waterMetersTextBox
      // 
      this.waterMetersTextBox.Location = new System.Drawing.Point(267, 70);
      this.waterMetersTextBox.Multiline = true;
      this.waterMetersTextBox.Name = "waterMetersTextBox";
      this.waterMetersTextBox.Size = new System.Drawing.Size(211, 56);
      this.waterMetersTextBox.TabIndex = 2;
      // 
      // startButton
      // 
      this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.startButton.Location = new System.Drawing.Point(494, 24);
      this.startButton.Name = "startButton";
      this.startButton.Size = new System.Drawing.Size(70, 40);
      this.startButton.TabIndex = 1;
      this.startButton.Text = "Start";
      this.startButton.UseVisualStyleBackColor = true;
      this.startButton.Click += new System.EventHandler(this.startButton_Click);
      // 
      // activityGroupBox
      // 
      this.activityGroupBox.Controls.Add(this.activityTextBox);
      this.activityGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.activityGroupBox.Location = new System.Drawing.Point(0, 0);
      this.activityGroupBox.Name = "activityGroupBox";
      this.activityGroupBox.Size = new System.Drawing.Size(584, 317);
      this.activityGroupBox.TabIndex = 2;
      this.activityGroupBox.TabStop = false;
      this.activityGroupBox.Text = "Activity";
      // 
      // activityTextBox
      // 
      this.activityTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.activityTextBox.Location = new System.Drawing.Point(3, 16);
      this.activityTextBox.Multiline = true;
      this.activityTextBox.Name = "activityTextBox";
      this.activityTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.activityTextBox.Size = new System.Drawing.Size(578, 298);
      this.activityTextBox.TabIndex = 0;
      // 
      // wmTypeGroupBox
      // 
      this.wmTypeGroupBox.Controls.Add(this.s640RadioButton);
      this.wmTypeGroupBox.Controls.Add(this.s620RadioButton);
      this.wmTypeGroupBox.Controls.Add(this.iPerlRadioButton);
      this.wmTypeGroupBox.Location = new System.Drawing.Point(13, 15);
      this.wmTypeGroupBox.Name = "wmTypeGroupBox";
      this.wmTypeGroupBox.Size = new System.Drawing.Size(98, 111);
      this.wmTypeGroupBox.TabIndex = 3;
      this.wmTypeGroupBox.TabStop = false;
      this.wmTypeGroupBox.Text = "WM Type";
      // 
      // s640RadioButton
      // 
      this.s640RadioButton.AutoSize = true;
      this.s640RadioButton.Location = new System.Drawing.Point(15, 65);
      this.s640RadioButton.Name = "s640RadioButton";
      this.s640RadioButton.Size = new System.Drawing.Size(43, 17);
      this.s640RadioButton.TabIndex = 2;
      this.s640RadioButton.TabStop = true;
      this.s640RadioButton.Text = "640";
      this.s640RadioButton.UseVisualStyleBackColor = true;
      // 
      // s620RadioButton
      // 
      this.s620RadioButton.AutoSize = true;
      this.s620RadioButton.Location = new System.Drawing.Point(15, 44);
      this.s620RadioButton.Name = "s620RadioButton";
      this.s620RadioButton.Size = new System.Drawing.Size(43, 17);
      this.s620RadioButton.TabIndex = 1;
      this.s620RadioButton.TabStop = true;
      this.s620RadioButton.Text = "620";
      this.s620RadioButton.UseVisualStyleBackColor = true;
      // 
      // iPerlRadioButton
      // 
      this.iPerlRadioButton.AutoSize = true;
      this.iPerlRadioButton.Checked = true;
      this.iPerlRadioButton.Location = new System.Drawing.Point(15, 21);
      this.iPerlRadioButton.Name = "iPerlRadioButton";
      this.iPerlRadioButton.Size = new System.Drawing.Size(55, 17);
      this.iPerlRadioButton.TabIndex = 0;
      this.iPerlRadioButton.TabStop = true;
      this.iPerlRadioButton.Text = "iPERL";
      this.iPerlRadioButton.UseVisualStyleBackColor = true;
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.batchNrTextBox);
      this.splitContainer1.Panel1.Controls.Add(this.wmTypeGroupBox);
      this.splitContainer1.Panel1.Controls.Add(this.waterMetersTextBox);
      this.splitContainer1.Panel1.Controls.Add(this.startButton);
      this.splitContainer1.Panel1.Controls.Add(this.selectWhatToDeleteGroupBox);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.activityGroupBox);
      this.splitContainer1.Size = new System.Drawing.Size(584, 461);
      this.splitContainer1.SplitterDistance = 140;
      this.splitContainer1.TabIndex = 4;
      // 
      // batchNrTextBox
      // 
      this.batchNrTextBox.Location = new System.Drawing.Point(378, 33);
      this.batchNrTextBox.Name = "batchNrTextBox";
      this.batchNrTextBox.Size = new System.Drawing.Size(100, 20);
      this.batchNrTextBox.TabIndex = 3;
      // 
      // DeleteFromOracleForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(584, 461);
      this.Controls.Add(this.splitContainer1);
      this.MinimumSize = new System.Drawing.Size(600, 500);
      this.Name = "DeleteFromOracleForm";
      this.Text = "Delete Data From Oracle";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeleteFromOracleForm_FormClosing);
      this.selectWhatToDeleteGroupBox.ResumeLayout(false);
      this.selectWhatToDeleteGroupBox.PerformLayout();
      this.activityGroupBox.ResumeLayout(false);
      this.activityGroupBox.PerformLayout();
      this.wmTypeGroupBox.ResumeLayout(false);
      this.wmTypeGroupBox.PerformLayout();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #region Fields

    /// <summary>
    /// Copied from the bench info at construction.
    /// </summary>
    private string testBenchName;
    /// <summary>
    /// Feeds both derived keys: 18000 plus this id for id_pruefstand, and 100 times this id plus
    /// the tester digits for pruefindex.
    /// </summary>
    private int testBenchId;
    /// <summary>
    /// Set by GetSelection on each Start click and read by both delete routines to decide whether
    /// the iPERL table is touched.
    /// </summary>
    private WMType wmType;
    /// <summary>
    /// True when the Batch radio button is checked; chooses DeleteBatch over DeleteWaterMeters.
    /// </summary>
    private bool deleteBatch;
    /// <summary>
    /// Parsed from the batch text box; 0 when the text is not a positive integer.
    /// </summary>
    private int batchNumber;
    /// <summary>
    /// Trimmed 12-character meter numbers parsed from the multiline text box; cleared and refilled
    /// on each Start click.
    /// </summary>
    private IList<string> pcbNumbers;
    /// <summary>
    /// Designer container released in Dispose; it stays null unless components are added to it.
    /// </summary>
    private IContainer components = null;

    #endregion

    #region Child controls

    /// <summary>
    /// Controls created in InitializeComponent; the handlers read their Checked and Text values
    /// only through GetSelection, except activityTextBox, which every routine appends to.
    /// </summary>
    private GroupBox selectWhatToDeleteGroupBox;
    private TextBox waterMetersTextBox;
    private RadioButton waterMetersRadioButton;
    private RadioButton batchRadioButton;
    private Button startButton;
    private GroupBox activityGroupBox;
    private TextBox activityTextBox;
    private GroupBox wmTypeGroupBox;
    private RadioButton s640RadioButton;
    private RadioButton s620RadioButton;
    private RadioButton iPerlRadioButton;
    private SplitContainer splitContainer1;
    private TextBox batchNrTextBox;

    #endregion
  }
}
