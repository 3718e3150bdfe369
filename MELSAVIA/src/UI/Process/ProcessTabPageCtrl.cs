/*
 * Shows one test bench run in a tab. The left column holds a test data table, a water meter table
 * and a compound detection log, and the right side holds a schematic of the rig. The constructor
 * builds both tables and a single-meter schematic, then subscribes to bridge events and moves each
 * one onto the UI thread. A procedure selection rebuilds the schematic and the meter rows for
 * single or compound meters. A test selection fills in the test parameters, renames and repins
 * schematic items from the test's device paths, and binds the components that supply measured
 * values and setpoints; state machine ticks then refresh live mass, volume, errors and schematic
 * values, and test completion writes the final per-meter results. Row indices, configuration
 * objects and slot indices kept in fields tie these steps together, so the handlers depend on the
 * builders having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SchematicDrawing;
using Common;
using Results.Entities;
using Dirichlet.Numerics;
using MELSAVIA.UiBridge;
using MELSAVIA.Rig;
using MELSAVIA.Rig.BuiltIn.Valve;
using MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale;
using MELSAVIA.Rig.Modbus.PressureMeter.Cydaren;
using MELSAVIA.Rig.Modbus.TempMeter.Groch;
using MELSAVIA.Rig.RegisterReaders.S640Stream;
using MELSAVIA.Rig.Scales.MettlerToledo;
using MELSAVIA.Rig.Sequences;
using MELSAVIA.Rig.Uni.Diverter;
using MELSAVIA.Rig.Uni.FlowMeter;
using MELSAVIA.Rig.Uni.RegValve;
using MELSAVIA.Rig.WaterMeters.WaterMeter;
using log4net;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Resources;
using BuiltIn = MELSAVIA.Rig.BuiltIn;
using DanfossVLT = MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT;
using Groch = MELSAVIA.Rig.Modbus.TempMeter.Groch;
using Cydaren = MELSAVIA.Rig.Modbus.PressureMeter.Cydaren;
using FlowMeter = MELSAVIA.Rig.Uni.FlowMeter;
using RegValve = MELSAVIA.Rig.Uni.RegValve;
using Diverter = MELSAVIA.Rig.Uni.Diverter;
using Scales = MELSAVIA.Rig.Scales;
using Tank = MELSAVIA.Rig.Various.Drawing.Tank;
using Junction = MELSAVIA.Rig.Various.Drawing.Junction;
using WaterMeter = Results.Entities.WaterMeter;
using ControlBoard = MELSAVIA.Rig.ControlBoard;

namespace MELSAVIA.UI.Process
{
  public partial class ProcessTabPageCtrl : UserControl
  {
    /// <summary>
    /// Default bit numbers for the pump, start valve, diverter and drain valve items.
    /// InitializeDrawing writes them into the new configurations, and OnTestSelected falls back to
    /// them whenever the selected test's device configuration is not one of the recognised types.
    /// </summary>
    private const int DfltPumpBitNr = 124; // 12.4
    private const int DfltStartValveBitNr = 125; // 12.5
    private const int DfltDiverterBitNr = 126; // 12.6
    private const int DfltDrainValveBitNr = 127; // 12.7

    /// <summary>
    /// Used by the event wrappers and the tick handler to record failures, so exceptions are logged
    /// instead of reaching the event source.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(ProcessTabPageCtrl));

    // Test data column indices
    private int qfromIx;
    /// <summary>
    /// Row positions in the test data table. InitializeTestDataTable records each one just before
    /// adding that row, giving qfrom 2, qto 3, testtime 5, startMass 6, mass 7, volume 8 and
    /// refError 9 for its ten rows. The handlers write sub-item 1 of these rows by index.
    /// </summary>
    private int qtoIx;
    private int testtimeIx;
    private int startMassIx;
    private int massIx;
    private int volumeIx;
    private int refErrorIx;

    // Metering device columns indices
    private enum Column : int
    {
      /// <summary>
      /// Nr is the item text (sub-item 0) and the rest are sub-items 1 to 6. Count (7) is the
      /// sub-item total of a fully built row, which InitializeTableOfMeters tests to choose between
      /// overwriting and appending. Settings2UI indexes stored widths with these values, so their
      /// order must match the order in which the columns are added.
      /// </summary>
      Nr,
      Error,
      Volume,
      Pulses,
      RefPulses,
      PulsesPerLtr,
      SerialNr,
      Count
    };

    /// <summary>
    /// Set only by OnProcedureSelected. It is read by the test, tick and completion handlers to
    /// choose between one row per meter and three rows (total, main, aux) per compound meter.
    /// </summary>
    private MetersKind metersKind;

    // Configurations of all schematic drawing objects
    private Tank.Configuration tankCfg = null;
    /// <summary>
    /// Configuration objects of the schematic items, stored as InitializeDrawing adds them so that
    /// OnTestSelected can change names, formats, limits and bit numbers in place later. Each
    /// rebuild replaces them; wmLastCfg is assigned only in the non-compound layout.
    /// </summary>
    private DanfossVLT.PumpCfg pumpCfg = null;
    private TempMeterCfg tempInCfg = null;
    private PressureMeterCfg pressUpCfg = null;
    private AdjustableMeterCfg electricUpCfg = null;
    private WaterMeterCfg wm1Cfg = null;
    private WaterMeterCfg wm2Cfg = null;
    private WaterMeterCfg wmLastCfg = null;
    private TempMeterCfg tempOutCfg = null;
    private PressureMeterCfg pressDnCfg = null;
    private AdjustableMeterCfg electricDownCfg = null;
    private ValveCfg startValveCfg = null;
    private FlowMeterCfg flowMeterCfg = null;
    private RegValveCfg regValveCfg = null;
    private TempMeterCfg tempDivCfg = null;
    private Diverter.DiverterCfg diverterCfg = null;
    private ScaleCfg scaleCfg = null;
    private ValveCfg drainValveCfg = null;


    // Drawable items ids of all schematic drawing objects
    private int scaleId = 0;
    /// <summary>
    /// Drawing item ids, taken from a counter that starts at 1 in the order InitializeDrawing adds
    /// items. The pipe strings refer to items by these ids, so each one must hold the id from the
    /// current build when PipesL is composed.
    /// </summary>
    private int tankId = 0;
    private int drainValveId = 0;
    private int diverterId = 0;
    private int regValveId = 0;
    private int flowMeterId = 0;
    private int startValveId = 0;
    private int pumpId = 0;
    private int tempInId = 0;
    private int tempOutId = 0;
    private int tempDivId = 0;
    private int pressUpId = 0;
    private int pressDownId = 0;
    private int electricUpId = 0;
    private int electricDownId = 0;
    private int wm1Id = 0;
    private int wm2Id = 0;
    private int wmLastId = 0;

    // Junctions
    private int j1 = 0;
    /// <summary>
    /// Junction ids; j3 to j6 are assigned only in the compound layout and otherwise keep whatever
    /// value they had.
    /// </summary>
    private int j2 = 0;
    private int j3 = 0;
    private int j4 = 0;
    private int j5 = 0;
    private int j6 = 0;
    private int j7 = 0;
    private int j8 = 0;
    private int j9 = 0;
    private int j10 = 0;
    private int j11 = 0;

    // Assembled values
    private int scaleMsrdIx = 0;
    /// <summary>
    /// Slots in the measured value arrays, taken from the n1 counter. In InitializeDrawing order
    /// they are temp up 0, pressure up 1, electric up 2, temp down 3, pressure down 4, electric
    /// down 5, flow meter 6, diverter temperature 7 and scale 8, which gives nine slots.
    /// </summary>
    private int flowMeterMsrdIx = 0;
    private int tempMtrUpMsrdIx = 0;
    private int tempMtrDownMsrdIx = 0;
    private int tempMtrDivMsrdIx = 0;
    private int pressMtrUpMsrdIx = 0;
    private int pressMtrDownMsrdIx = 0;
    private int electricMtrUpMsrdIx = 0;
    private int electricMtrDownMsrdIx = 0;

    // Setpoints
    private int regValveSetpIx = 0;
    /// <summary>
    /// Setpoint slots from the n2 counter: the pump takes 0 and the regulating valve takes 1.
    /// </summary>
    private int pumpSetpIx = 0;

    // Arrays of items
    private IDrawingItCmpntWithMeasuredVal[] cmpntWithMeasuredVal;
    /// <summary>
    /// Components bound per slot by OnTestSelected. UpdateRouteMsrdValuesAndSetpoints copies their
    /// current values into the drawing control's parallel arrays at the same index, and each
    /// array's length equals the matching counter from the last InitializeDrawing.
    /// </summary>
    private IDrawingItCmpntWithSetpoint[] cmpntWithSetpoint;
    /// <summary>
    /// Sized from n3, which InitializeDrawing never increments, so this array is empty.
    /// </summary>
    private IDrawingItCmpntWithCustomBmp[] cmpntWithCustomBmp;

    /// <summary>
    /// Builds the controls, an empty test data table, a single-meter table of Data.WMsCount rows
    /// and a single-meter schematic before subscribing to any event. Every field that the handlers
    /// read therefore has a value before the first event arrives.
    /// </summary>
    public ProcessTabPageCtrl()
    {
      // Must run first, because it creates the list views, split containers and drawing control
      // that the calls below fill.
      InitializeComponent();

      InitializeTestDataTable(testDataListView, null);
      InitializeTableOfMeters(metersListView, MetersKind.Single, Data.WMsCount);
      InitializeDrawing(MetersKind.Single);

        // Bridge events may be raised off the UI thread. Invoke re-runs the handler method on the
        // UI thread and blocks the raising thread until it returns. The try/catch logs only the
        // exception message, so a failing UI update does not propagate to the event source.
        Bridge.ProcedureSelectedHandler += (sender, args) =>
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<ProcedureSelectedEventArgs>(OnProcedureSelected), sender, args);
                    return;
                }

                OnProcedureSelected(sender, args);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ProcessTabPageCtrl.OnProcedureSelected() failed: {0}", ex.Message);
            }
        };

        Bridge.TestSelectedHandler += (sender, args) =>
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<TestSelectedEventArgs>(OnTestSelected), sender, args);
                    return;
                }

                OnTestSelected(sender, args);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ProcessTabPageCtrl.OnTestSelected() failed: {0}", ex.Message);
            }
        };

        Bridge.FlowDetectedHandler += (sender, args) =>
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<FlowDetectedEventArgs>(OnFlowDetected), sender, args);
                    return;
                }

                OnFlowDetected(sender, args);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ProcessTabPageCtrl.OnFlowDetected() failed: {0}", ex.Message);
            }
        };

        // This wrapper has no try/catch; exceptions inside OnStateMachineTick are caught there and
        // logged with the inner message and stack trace.
        Bridge.StateMachineTickHandler += (sndr, args) =>
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<StateMachineTickEventArgs>(OnStateMachineTick), sndr, args);
                return;
            }

            OnStateMachineTick(sndr, args);
        };

        Bridge.TestCompletedHandler += (sender, args) =>
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<TestCompletedEventArgs>(OnTestCompleted), sender, args);
                    return;
                }

                OnTestCompleted(sender, args);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ProcessTabPageCtrl.OnTestCompleted() failed: {0}", ex.Message);
            }
        };

        Bridge.CompoundDetectionHandler += (sender, args) =>
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EventHandler<CompoundDetectionEventArgs>(OnCompoundDetection), sender, args);
                    return;
                }

                OnCompoundDetection(sender, args);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("ProcessTabPageCtrl.OnCompoundDetection() failed: {0}", ex.Message);
            }
        };
    }

    /// <summary>
    /// Applies the saved layout. The splitter position is clamped to 150..500, so a saved 800 gives
    /// 500 and a saved 90 gives 150. Columns are added rather than replaced, so this must run once
    /// per control instance or the columns would be duplicated.
    /// </summary>
    public void Settings2UI()
    {
      LocalSettings settings = Program.LocalSettings;

      splitContainer1.SplitterDistance = Math.Max(150, Math.Min(settings.ProcessSplitDist1, 500));

      // A saved width is used for a column only when the array is long enough to reach that
      // column's index. Otherwise a default in pixels is scaled by MainWnd.Dpi /
      // Constants.Dpi100pct, multiplying before the integer division; if Dpi is 1.5 times
      // Dpi100pct, the Nr column gets 60.
      int[] wdths = settings.ProcMetersColWidths;

      metersListView.Columns.Add(Strings.Nr, ((wdths != null) && (wdths.Length > 0)) ? wdths[(int)Column.Nr] : 40 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.Error, ((wdths != null) && (wdths.Length > 1)) ? wdths[(int)Column.Error] : 50 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.Volume, ((wdths != null) && (wdths.Length > 2)) ? wdths[(int)Column.Volume] : 50 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.Pulses, ((wdths != null) && (wdths.Length > 3)) ? wdths[(int)Column.Pulses] : 60 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.Ref_pulses, ((wdths != null) && (wdths.Length > 4)) ? wdths[(int)Column.RefPulses] : 75 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.PulsesPerLtr, ((wdths != null) && (wdths.Length > 5)) ? wdths[(int)Column.PulsesPerLtr] : 90 * MainWnd.Dpi / Constants.Dpi100pct);
      metersListView.Columns.Add(Strings.SerialNr, ((wdths != null) && (wdths.Length > 6)) ? wdths[(int)Column.SerialNr] : 100 * MainWnd.Dpi / Constants.Dpi100pct);

      // The test data table has three columns: name, value and unit. Only the value column,
      // sub-item 1, is rewritten by the handlers.
      wdths = settings.ProcTestDataColWidths;

      testDataListView.Columns.Add(Strings.Name, ((wdths != null) && (wdths.Length > 0)) ? wdths[0] : 225 * MainWnd.Dpi / Constants.Dpi100pct);
      testDataListView.Columns.Add(Strings.Value, ((wdths != null) && (wdths.Length > 1)) ? wdths[1] : 80 * MainWnd.Dpi / Constants.Dpi100pct);
      testDataListView.Columns.Add(Strings.Unit, ((wdths != null) && (wdths.Length > 2)) ? wdths[2] : 60 * MainWnd.Dpi / Constants.Dpi100pct);
    }

    /// <summary>
    /// Copies the current splitter distance and column widths back into LocalSettings and calls
    /// Save only if at least one value differs from what was stored.
    /// </summary>
    public void UI2Settings()
    {
      LocalSettings settings = Program.LocalSettings;
      bool changed = false;

      if (settings.ProcessSplitDist1 != splitContainer1.SplitterDistance)
      {
        settings.ProcessSplitDist1 = splitContainer1.SplitterDistance;

        changed = true;
      }

      // A stored array that is null or of another length, such as 5 widths against 7 columns, is
      // rebuilt whole from the current columns. This keeps the per-index comparison in the else
      // branch within bounds.
      if (settings.ProcMetersColWidths == null ||
          settings.ProcMetersColWidths.Length != metersListView.Columns.Count)
      {
        settings.ProcMetersColWidths = new int[metersListView.Columns.Count];

        for (int i = 0; i < metersListView.Columns.Count; i++)
        {
          settings.ProcMetersColWidths[i] = metersListView.Columns[i].Width;
        }

        changed = true;
      }
      else
      {
        // The lengths match, so each width is compared and overwritten only where it changed.
        for (int i = 0; i < metersListView.Columns.Count; i++)
        {
          if (metersListView.Columns[i].Width != settings.ProcMetersColWidths[i])
          {
            settings.ProcMetersColWidths[i] = metersListView.Columns[i].Width;

            changed = true;
          }
        }
      }

      // The same rebuild-or-compare rule applies to the three test data columns.
      if (settings.ProcTestDataColWidths == null ||
          settings.ProcTestDataColWidths.Length != testDataListView.Columns.Count)
      {
        settings.ProcTestDataColWidths = new int[testDataListView.Columns.Count];

        for (int i = 0; i < testDataListView.Columns.Count; i++)
        {
          settings.ProcTestDataColWidths[i] = testDataListView.Columns[i].Width;
        }

        changed = true;
      }
      else
      {
        for (int i = 0; i < testDataListView.Columns.Count; i++)
        {
          if (testDataListView.Columns[i].Width != settings.ProcTestDataColWidths[i])
          {
            settings.ProcTestDataColWidths[i] = testDataListView.Columns[i].Width;

            changed = true;
          }
        }
      }

      // When nothing changed, saving is skipped.
      if (changed)
      {
        settings.Save();
      }
    }

    // Teat Data List View
    private void InitializeTestDataTable(ListView lv, TestSelectedEventArgs args)
    {
      // Rebuilds all ten rows from scratch. With null args every value reads '---' and only the
      // unit column is filled. Each row whose value is updated later has its index stored just
      // before it is added, so the index fields always match the current row order.
      lv.Items.Clear();

      lv.Items.Add(new ListViewItem(new string[] { Strings.Test, (args != null) ? args.Test.Name : "---", string.Empty }));
      // Repetition shows the current repetition number against the test's total repeats, for
      // example 2 / 3.
      lv.Items.Add(new ListViewItem(new string[] { Strings.Repetition, (args != null) ? string.Format("{0} / {1}", args.RepetitionNr, args.Test.Repeats) : "---", string.Empty }));

      // Q from and Q to show '---' unless the test value is positive, so a zero bound reads as
      // unknown.
      double qmin = ((args != null) ? args.Test.QfromM3ph() : 0);
      qfromIx = lv.Items.Count;
      // When ProcessData.FlowUnit is Unit.None, the unit column falls back to Unit.cu_m3ph; volume
      // and mass rows fall back to Unit.cu_l and Unit.kg in the same way.
      lv.Items.Add(new ListViewItem(new string[] { Strings.Q_from, ((qmin > 0) ? Units.ConvertTo(ProcessData.FlowUnit, qmin).ToString() : "---"),
        Common.GetDescription.ToDescription((ProcessData.FlowUnit == Unit.None) ? Unit.cu_m3ph : ProcessData.FlowUnit) }));

      double qmax = ((args != null) ? args.Test.QtoM3ph() : 0);
      qtoIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Q_to, ((qmax > 0) ? Units.ConvertTo(ProcessData.FlowUnit, qmax).ToString() : "---"),
        Common.GetDescription.ToDescription((ProcessData.FlowUnit == Unit.None) ? Unit.cu_m3ph : ProcessData.FlowUnit) }));

      lv.Items.Add(new ListViewItem(new string[] { Strings.Target_volume, (args != null) ? Units.ConvertTo(ProcessData.VolumeUnit, args.Test.Volume).ToString() : "---",
        Common.GetDescription.ToDescription((ProcessData.VolumeUnit == Unit.None) ? Unit.cu_l : ProcessData.VolumeUnit) }));

      testtimeIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Test_time, (args != null) ? args.Test.TestTime.ToString() : "---", Common.GetDescription.ToDescription(Unit.sec) }));

      // Start mass, mass, volume and reference error begin as '---' and are filled only by the
      // tick, flow and completion handlers.
      startMassIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Start_mass, "---", Common.GetDescription.ToDescription((ProcessData.MassUnit == Unit.None) ? Unit.kg : ProcessData.MassUnit) }));

      massIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Mass, "---", Common.GetDescription.ToDescription((ProcessData.MassUnit == Unit.None) ? Unit.kg : ProcessData.MassUnit) }));

      volumeIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Volume, "---", Common.GetDescription.ToDescription((ProcessData.VolumeUnit == Unit.None) ? Unit.cu_l : ProcessData.VolumeUnit) }));

      refErrorIx = lv.Items.Count;
      lv.Items.Add(new ListViewItem(new string[] { Strings.Ref_flowmeter_error, "---", Common.GetDescription.ToDescription(Unit.Percent) }));

      // Sizes the top panel to fit the rows at 45 pixels plus 17 per row, which is 215 for the ten
      // rows added above.
      splitContainer2.SplitterDistance = 45 + (17 * lv.Items.Count);
    }

    // Table or Meters
    private void InitializeTableOfMeters(ListView listView, MetersKind metersKind, int wmsCount, IList<WaterMeter> waterMeters = null)
    {
      // Compound meters take three rows each (total, main, aux), so 4 compound meters give 12 rows
      // and a panel height of 45 + 17 * 12 = 249.
      int mtrsRows = (metersKind == MetersKind.Compound) ? 3 * wmsCount : wmsCount;
      splitContainer3.SplitterDistance = 45 + (17 * mtrsRows);

      // Rows are recreated only when the count changes. Otherwise the existing rows, including
      // their Tag values, are kept and only their texts are reset below.
      if (listView.Items.Count != mtrsRows)
      {
        listView.Items.Clear();

        for (int i = 0; i < wmsCount; i++)
        {
          if (metersKind == MetersKind.Compound)
          {
            listView.Items.Add(new ListViewItem(string.Format("{0}", i + 1)));
            listView.Items.Add(new ListViewItem(string.Format("{0} main", i + 1)));
            listView.Items.Add(new ListViewItem(string.Format("{0} aux", i + 1)));

          }
          else
          {
            listView.Items.Add(new ListViewItem(string.Format("{0}", i + 1)));
          }
        }
      }
      // Every data column, serial number included, is reset to '.'. A freshly added row has only
      // its text sub-item, so six are appended to reach Column.Count (7); a row that already has
      // seven is overwritten instead.
      for (int i = 0; i < mtrsRows; i++)
      {
        if (listView.Items[i].SubItems.Count == (int)Column.Count)
        {
          for (int j = (int)Column.Error; j < (int)Column.Count; j++)
          {
            listView.Items[i].SubItems[j].Text = ".";
          }
        }
        else
        {
          for (int j = (int)Column.Error; j < (int)Column.Count; j++)
          {
            listView.Items[i].SubItems.Add(".");
          }
        }
      }

      // When meters are given, each row gets its meter as Tag and a serial number if one is
      // non-empty. The list is indexed up to wmsCount, so it must hold at least that many entries;
      // null entries leave their rows untouched.
      if (waterMeters != null)
      {
        for (int i = 0; i < wmsCount; i++)
        {
          WaterMeter wm = waterMeters[i];

          if (wm != null)
          {
            if (metersKind == MetersKind.Compound)
            {
              // In the compound layout the total row only gets the Tag; SerialNr goes to the main
              // row and SerialNrAux to the aux row.
              listView.Items[3 * i].Tag = wm;

              listView.Items[3 * i + 1].Tag = wm;
              if (!string.IsNullOrEmpty(wm.SerialNr))
              {
                listView.Items[3 * i + 1].SubItems[(int)Column.SerialNr].Text = wm.SerialNr;
              }

              listView.Items[3 * i + 2].Tag = wm;
              if (!string.IsNullOrEmpty(wm.SerialNrAux))
              {
                listView.Items[3 * i + 2].SubItems[(int)Column.SerialNr].Text = wm.SerialNrAux;
              }
            }
            else
            {
              listView.Items[i].Tag = wm;
              if (!string.IsNullOrEmpty(wm.SerialNr))
              {
                listView.Items[i].SubItems[(int)Column.SerialNr].Text = wm.SerialNr;
              }
            }
          }
        }
      }
    }

    // Drawing
    private void InitializeDrawing(MetersKind mtrKind)
    {
      // Rebuilds the whole schematic for the given meter kind. Each item that shows a measured
      // value or a setpoint takes the next slot from n1 or n2 just before it is added, independent
      // of its id; temperature in, for example, gets slot 0 but id 5. Redraws are suppressed until
      // the end, so the control draws nothing while items, value arrays and pipes are being
      // replaced.
      processDrawingCtrl.SupressRedraws = true;

      // Removes every item of the previous layout; the ids below restart from 1.
      processDrawingCtrl.ClearItems();

      // we want componnets to register its id, pipes will not register them (add it to a list)
      int id = 1; // drawable items id
      int n1 = 0; // total no. of measured values
      int n2 = 0; // total no. of setpoints
      int n3 = 0; // total no. of custom bitmaps

      // tank
      processDrawingCtrl.AddItem(tankCfg = new Tank.Configuration("Tank", new Tank.Factory()) { Id = tankId = id++, X = 570, Y = 410, Shape = Shape.Tank, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 33, LblY = 22, LblOrient = Orient.R});

      // setpoints separated from meassured values
      pumpSetpIx = n2++;

      // pump
      processDrawingCtrl.AddItem(pumpCfg = new DanfossVLT.PumpCfg(new DanfossVLT.Factory()) { Id = pumpId = id++, Name = "P", X = 450, Y = 480, Shape = Shape.Pump, Sz = Sz.S, Orient = Orient.Up,
        Flip = false, LblX = 0, LblY = -46, LblOrient = Orient.R,
        SetpX = 0, SetpY = -24, SetpOrient = Orient.R, SetpFormat = "{0:F0} %", SetpUnit = Unit.Percent,
        BitNr = DfltPumpBitNr, Inverted = false });

      // input
      processDrawingCtrl.AddItem(new Junction.Configuration("J1",new Junction.Factory()) { Id = j1 = id++, Shape = Shape.Junction, X = 50, Y = 490, Sz = Sz.S });

      // main2bridge
      processDrawingCtrl.AddItem(new Junction.Configuration("J2", new Junction.Factory()) { Id = j2 = id++, Shape = Shape.Junction, X = 50, Y = 370, Sz = Sz.S });

      // temperature input
      tempMtrUpMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(tempInCfg = new TempMeterCfg(new Groch.Factory()) { Id = tempInId = id++, Name = "T in", X = 50, Y = 320, Shape = Shape.TempM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 2, LblOrient = Orient.R,
        MsrdX = 0, MsrdY = 24, MsrdOrient = Orient.R, MsrdFormat = "{0:F1} °C", MsrdUnit = Unit.C, MsrdValLimLo = 5, MsrdValLimHi = 95 } );

      // pressure input
      pressMtrUpMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(pressUpCfg = new PressureMeterCfg(new Cydaren.Factory()) { Id = pressUpId = id++, Name = "Pr up", X = 50, Y = 270, Shape = Shape.PressM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 0, LblOrient = Orient.R,
        MsrdX = 0, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F2} bar", MsrdUnit = Unit.bar, MsrdValLimLo = -0.1, MsrdValLimHi = 25 } );

      // electric input
      electricMtrUpMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(electricUpCfg = new AdjustableMeterCfg(new MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale.Factory()) { Id = electricUpId = id++, Name = "El up", X = 50, Y = 270, Shape = Shape.ElectricM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 0, LblOrient = Orient.R, 
        MsrdX = 0, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F2} A", MsrdUnit = Unit.Ampere, MsrdValLimLo = -0.1, MsrdValLimHi = 25 } );

      // meter in main1
      if (mtrKind == MetersKind.Compound)
      {
        // In the compound layout the two meters sit on parallel branches of one compound meter at
        // y 360 and y 240. In the single layout WM1, WM2 and WMn are drawn in series at y 360.
        processDrawingCtrl.AddItem(wm1Cfg = new WaterMeterCfg(new WaterMeterFactory()) { Id = wm1Id = id++, Name = "WM1 main", X = 230, Y = 360, Shape = Shape.WaterM, Sz = Sz.S, Orient = Orient.R,
          Flip = false, LblX = 0, LblY = -24, LblOrient = Orient.R });
      }
      else
      {
        processDrawingCtrl.AddItem(wm1Cfg = new WaterMeterCfg(new WaterMeterFactory()) { Id = wm1Id = id++, Name = "WM1", X = 120, Y = 360, Shape = Shape.WaterM, Sz = Sz.S, Orient = Orient.R,
          Flip = false, LblX = 0, LblY = -24, LblOrient = Orient.R });
      }
      // meter in main2
      if (mtrKind == MetersKind.Compound)
      {
        processDrawingCtrl.AddItem(wm2Cfg = new WaterMeterCfg(new WaterMeterFactory()) { Id = wm2Id = id++, Name = "WM1 aux", X = 230, Y = 240, Shape = Shape.WaterM, Sz = Sz.S, Orient = Orient.R,
          Flip = false, LblX = 0, LblY = -24, LblOrient = Orient.R });
      }
      else
      {
        processDrawingCtrl.AddItem(wm2Cfg = new WaterMeterCfg(new WaterMeterFactory()) { Id = wm2Id = id++, Name = "WM2", X = 180, Y = 360, Shape = Shape.WaterM, Sz = Sz.S, Orient = Orient.R,
          Flip = false, LblX = 0, LblY = -24, LblOrient = Orient.R });
      }

      // main2bridge
      if (mtrKind == MetersKind.Compound)
      {
        // Junctions J3 to J6 exist only in the compound layout and take ids 10 to 13. As a result,
        // later items get different ids in the two layouts; temperature out, for example, is 11 in
        // single and 14 in compound.
        processDrawingCtrl.AddItem(new Junction.Configuration("J3", new Junction.Factory()) { Id = j3 = id++, Shape = Shape.Junction, X = 170, Y = 370, Sz = Sz.S });
      }

      // bridge2main
      if (mtrKind == MetersKind.Compound)
      {
        processDrawingCtrl.AddItem(new Junction.Configuration("J4", new Junction.Factory()) { Id = j4 = id++, Shape = Shape.Junction, X = 170, Y = 250, Sz = Sz.S });
      }

      // bridge2main
      if (mtrKind == MetersKind.Compound)
      {
        processDrawingCtrl.AddItem(new Junction.Configuration("J5", new Junction.Factory()) { Id = j5 = id++, Shape = Shape.Junction, X = 310, Y = 250, Sz = Sz.S });
      }

      // main2bridge
      if (mtrKind == MetersKind.Compound)
      {
        processDrawingCtrl.AddItem(new Junction.Configuration("J6", new Junction.Factory()) { Id = j6 = id++, Shape = Shape.Junction, X = 310, Y = 370, Sz = Sz.S });
      }

      // meter final
      if (mtrKind != MetersKind.Compound)
      {
        // The final series meter exists only in the single layout; in the compound layout
        // wmLastCfg and wmLastId are left as they were.
        processDrawingCtrl.AddItem(wmLastCfg = new WaterMeterCfg(new WaterMeterFactory()) { Id = wmLastId = id++, Name = "WMn", X = 310, Y = 360, Shape = Shape.WaterM, Sz = Sz.S, Orient = Orient.R,
          Flip = false, LblX = 0, LblY = -24, LblOrient = Orient.R });
      }

      // temperature output
      tempMtrDownMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(tempOutCfg = new TempMeterCfg(new Groch.Factory()) { Id = tempOutId = id++, Name = "T out", X = 370, Y = 320, Shape = Shape.TempM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 2, LblOrient = Orient.R,
        MsrdX = 0, MsrdY = 24, MsrdOrient = Orient.R, MsrdFormat = "{0:F1} °C", MsrdUnit = Unit.C, MsrdValLimLo = 5, MsrdValLimHi = 95 } );

      // pressure output
      pressMtrDownMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(pressDnCfg = new PressureMeterCfg(new Cydaren.Factory()) { Id = pressDownId = id++, Name = "Pr dn", X = 370, Y = 270, Shape = Shape.PressM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 0, LblOrient = Orient.R,
        MsrdX = 0, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F2} bar", MsrdUnit = Unit.bar, MsrdValLimLo = -0.1, MsrdValLimHi = 25 } );

      // electric output
      electricMtrDownMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(electricDownCfg = new AdjustableMeterCfg(new MELSAVIA.Rig.Modbus.Cydaren.AdjustableScale.Factory()) { Id = electricDownId = id++, Name = "El dn", X = 370, Y = 270, Shape = Shape.PressM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 0, LblOrient = Orient.R, 
        MsrdX = 0, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F2} A", MsrdUnit = Unit.Ampere, MsrdValLimLo = -0.1, MsrdValLimHi = 25 } );

      // main2bridge
      processDrawingCtrl.AddItem(new Junction.Configuration("J7", new Junction.Factory()) { Id = j7 = id++, Shape = Shape.Junction, X = 460, Y = 370, Sz = Sz.S });

      // start valve
      startValveCfg = new ValveCfg(new ValveFactory()) { Id = startValveId = id++, Name = "VI", X = 450, Y = 280, Shape = Shape.Valve, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 48, LblY = 9, LblOrient = Orient.R,
        BitNr = DfltStartValveBitNr, Inverted = false };

      processDrawingCtrl.AddItem(startValveCfg);

      // main flow
      flowMeterMsrdIx = n1++; // counted separatelly
      // The flow meter gets measured slot 6 but no value limits here; OnTestSelected assigns its
      // limits, defaulting to 0..1600.
      processDrawingCtrl.AddItem(flowMeterCfg = new FlowMeterCfg(new FlowMeter.Factory(), "I") { Id = flowMeterId = id++, X = 450, Y = 210, Shape = Shape.FlowM, Sz = Sz.S,
        Orient = Orient.R, Flip = true, LblX = 46, LblY = 0, LblOrient = Orient.R,
        MsrdX = 46, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F3} m3/h", MsrdUnit = Unit.cu_m3ph });

      // regulating valve
      regValveSetpIx = n2++;
      // The regulating valve shows a setpoint in slot 1 and has no measured value.
      processDrawingCtrl.AddItem(regValveCfg = new RegValveCfg("VR", new RegValve.Factory()) { Id = regValveId = id++, X = 450, Y = 140, Shape = Shape.RegV, Sz = Sz.S, Orient = Orient.R,
        Flip = true, LblX = 46, LblY = 0, LblOrient = Orient.R,
        SetpX = 46, SetpY = 22, SetpOrient = Orient.R });

      // junction for risers
      processDrawingCtrl.AddItem(new Junction.Configuration("J8", new Junction.Factory()) { Id = j8 = id++, Shape = Shape.Junction, X = 460, Y = 80, Sz = Sz.S });

      // junction for riser
      processDrawingCtrl.AddItem(new Junction.Configuration("J9", new Junction.Factory()) { Id = j9 = id++, Shape = Shape.Junction, X = 630, Y = 40, Sz = Sz.S });

      // divertor temperature
      tempMtrDivMsrdIx = n1++; // counted separatelly

      processDrawingCtrl.AddItem(tempDivCfg = new TempMeterCfg(new Groch.Factory()) { Id = tempDivId = id++, Name = "T div", X = 660, Y = 30, Shape = Shape.TempM, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 0, LblY = 0, LblOrient = Orient.R,
        MsrdX = 0, MsrdY = 22, MsrdOrient = Orient.R, MsrdFormat = "{0:F1} °C", MsrdUnit = Unit.C, MsrdValLimLo = 5, MsrdValLimHi = 95 });

      // divertor
        processDrawingCtrl.AddItem(diverterCfg = new Diverter.DiverterCfg(new Diverter.Factory()) { Id = diverterId = id++, Name = "Div", X = 610, Y = 90, Shape = Shape.Div, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 50, LblY = -8, LblOrient = Orient.R,
        DivNr1 = 1, BitNr = DfltDiverterBitNr, Inverted = false });

      // scale weight
      scaleMsrdIx = n1++; // counted separatelly
      // The scale takes the last measured slot, 8, so n1 ends at 9.
      processDrawingCtrl.AddItem(scaleCfg = new ScaleCfg("WT", new Scales.MettlerToledo.Factory()) { Id = scaleId = id++, X = 640, Y = 150, Shape = Shape.Scale, Sz = Sz.S, Orient = Orient.R,
        Flip = false, LblX = 16, LblY = 40, LblOrient = Orient.R,
        MsrdX = 16, MsrdY = 64, MsrdOrient = Orient.R, MsrdFormat = "{0:F3}", MsrdUnit = Unit.kg });

      // drain valve
      processDrawingCtrl.AddItem(drainValveCfg = new ValveCfg(new ValveFactory()) { Id = drainValveId = id++, Name = "VB", X = 660, Y = 270, Shape = Shape.Valve, Sz = Sz.S, Orient = Orient.L,
        Flip = false, LblX = 40, LblY = 5, LblOrient = Orient.R,
        BitNr = DfltDrainValveBitNr, Inverted = false });

      // junction for riser
      processDrawingCtrl.AddItem(new Junction.Configuration("J10", new Junction.Factory()) { Id = j10 = id++, Shape = Shape.Junction, X = 680, Y = 390, Sz = Sz.None });

      // junction for riser
      processDrawingCtrl.AddItem(new Junction.Configuration("J11", new Junction.Factory()) { Id = j11 = id++, Shape = Shape.Junction, X = 620, Y = 390, Sz = Sz.None });

      // n1 is 9, n2 is 2 and n3 is 0 in both layouts, because only water meters and junctions
      // differ between them and neither takes a slot. New arrays replace the old ones, so earlier
      // values are dropped until the next update.
      processDrawingCtrl.MsrmntAvailableFlags = new bool[n1];
      processDrawingCtrl.MeasuredValues = new double[n1];
      processDrawingCtrl.AltStrings = new string[n1];
      processDrawingCtrl.Setpoints = new double[n2];
      processDrawingCtrl.CustomBitmaps = new DrawingShape[n3];

        // All slots start null. Until OnTestSelected binds components,
        // UpdateRouteMsrdValuesAndSetpoints writes false, 0 and empty text for every slot.
        cmpntWithMeasuredVal = new IDrawingItCmpntWithMeasuredVal[n1];

      cmpntWithSetpoint = new IDrawingItCmpntWithSetpoint[n2];

      cmpntWithCustomBmp = new IDrawingItCmpntWithCustomBmp[n3];

      // Pipes
      processDrawingCtrl.PipesS = new string[] {
          //none
      };

      processDrawingCtrl.PipesM = new string[] {
          //none
      };

      // Each large pipe entry is 'fromId~number~toId~number', built from the ids above. In the
      // compound layout the flow goes pump, J1, J2, J3, which splits to WM1 main and, through J4,
      // to WM1 aux. The aux branch passes J5 and both branches merge at J6, then run on to J7,
      // start valve, flow meter, regulating valve, J8, J9 and the diverter. Scale to drain valve
      // to J10, and diverter to J11, are separate runs.
      if (mtrKind == MetersKind.Compound)
      {
        processDrawingCtrl.PipesL = new string[] {
          string.Format("{0}~0~{1}~0", tankId, pumpId), // pump in 
          string.Format("{0}~1~{1}~0", pumpId, j1), // input
          string.Format("{0}~0~{1}~0", j1, j2), // main2bridge
          string.Format("{0}~0~{1}~0", j2, j3), // main2bridge
          string.Format("{0}~0~{1}~0", j3, j4), // main2bridge
          string.Format("{0}~0~{1}~0", j3, wm1Id), // meter1 main
          string.Format("{0}~0~{1}~0", j4, wm2Id), // meter1 aux
          string.Format("{0}~1~{1}~0", wm2Id, j5), // meter1 aux
          string.Format("{0}~1~{1}~0", wm1Id, j6), // meter1 main
          string.Format("{0}~0~{1}~0", j5, j6), // bridge2main
          string.Format("{0}~0~{1}~0", j6, j7), // main2bridge
          string.Format("{0}~0~{1}~0", j7, startValveId), // to start valve
          string.Format("{0}~1~{1}~0", startValveId, flowMeterId), // main flow out
          string.Format("{0}~1~{1}~0", flowMeterId, regValveId), // regulating valve to main flow meter
          string.Format("{0}~1~{1}~0", regValveId, j8), // junction to out
          string.Format("{0}~0~{1}~0", j8, j9), // junction to out
          string.Format("{0}~0~{1}~0", j9, diverterId), // junction to out
          string.Format("{0}~0~{1}~0", scaleId, drainValveId),  // ok
          string.Format("{0}~1~{1}~0", drainValveId, j10),  // valve to jct10
          string.Format("{0}~1~{1}~0", diverterId, j11)  // ok
        };
      }
      else
      {
        // In the single layout J2 feeds WM1, WM2 and WMn in series and WMn feeds J7; from J7 on,
        // the pipes match the compound layout.
        processDrawingCtrl.PipesL = new string[] {
          string.Format("{0}~0~{1}~0", tankId, pumpId), // pump in
          string.Format("{0}~1~{1}~0", pumpId, j1), // input
          string.Format("{0}~0~{1}~0", j1, j2), // main2bridge
          string.Format("{0}~0~{1}~0", j2, wm1Id), // meter1 main
          string.Format("{0}~1~{1}~0", wm1Id, wm2Id), // meter1 main
          string.Format("{0}~1~{1}~0", wm2Id, wmLastId), // meter1 main
          string.Format("{0}~1~{1}~0", wmLastId, j7), // meter1 main
          string.Format("{0}~0~{1}~0", j7, startValveId), // to start valve ok
          string.Format("{0}~1~{1}~0", startValveId, flowMeterId), // main flow out ok
          string.Format("{0}~1~{1}~0", flowMeterId, regValveId), // regulating valve to main flow meter ok
          string.Format("{0}~1~{1}~0", regValveId, j8), // junction to out ok
          string.Format("{0}~0~{1}~0", j8, j9), // junction to out ok
          string.Format("{0}~0~{1}~0", j9, diverterId), // junction to out valve to diver
          string.Format("{0}~0~{1}~0", scaleId, drainValveId), // ok
          string.Format("{0}~1~{1}~0", drainValveId, j10), // valve to jct10
          string.Format("{0}~1~{1}~0", diverterId, j11) // diverter to jct11
        };
      }

      // Seamless Pipes
      processDrawingCtrl.PipesXL = new string[] {
          //none
      };

      // Reset route
      processDrawingCtrl.Route = 0;

      processDrawingCtrl.SupressRedraws = false;
    }

    /// <summary>
    /// The procedure's meter kind sets the layout for all later handlers. The schematic is rebuilt,
    /// the test data table is cleared to '---' and the meter table is sized with
    /// Data.CompoundWMsCount or Data.WMsCount meters. Rebuilding the schematic also empties the
    /// component bindings until the next OnTestSelected.
    /// </summary>
    private void OnProcedureSelected(object sender, ProcedureSelectedEventArgs args)
    {
      metersKind = args.Procedure.MetersKind;

      InitializeDrawing(metersKind);

      InitializeTestDataTable(testDataListView, null);
      InitializeTableOfMeters(metersListView, metersKind, ((metersKind == MetersKind.Compound) ? Data.CompoundWMsCount : Data.WMsCount));
    }

    /// <summary>
    /// Relies on metersKind from the last procedure selection and on the configuration fields from
    /// the last InitializeDrawing. It refills both tables, then updates schematic items in place
    /// between SupressRedraws true and false.
    /// </summary>
    private void OnTestSelected(object sender, TestSelectedEventArgs args)
    {
      InitializeTestDataTable(testDataListView, args);
      // Meter rows get Tags and serial numbers from the current batch, so
      // ProcessData.BatchRslts.Batch must be set when a test is selected.
      InitializeTableOfMeters(metersListView, metersKind, ((metersKind == MetersKind.Compound) ? Data.CompoundWMsCount : Data.WMsCount),
        ProcessData.BatchRslts.Batch.WaterMeters);

      // The detection log is shown only for compound meters and emptied for each new test, so
      // OnCompoundDetection messages collect per test.
      compoundDetectionTextBox.Visible = (metersKind == MetersKind.Compound);
      compoundDetectionTextBox.Text = string.Empty;

      processDrawingCtrl.SupressRedraws = true;

      // Rename components
      pumpCfg.Name = ((args.FeedingPath != null) && (args.FeedingPath.Pump != null)) ? args.FeedingPath.Pump.Name : "n/a";
      // Each schematic item takes its name, display format, unit and limits from the matching
      // device in the test's feeding, bench or output path. A missing path or device gives 'n/a'
      // and fixed defaults; a missing PressMtrUp, for example, gives 0 to 15 bar.
      tempInCfg.Name = ((args.BenchPath != null) && (args.BenchPath.TempMtrUp != null)) ? args.BenchPath.TempMtrUp.Name : "n/a";
      tempInCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.TempMtrUp != null)) ? args.BenchPath.TempMtrUp.MsrdFormat : "{0:F1} °C";
      tempInCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.TempMtrUp != null) ? args.BenchPath.TempMtrUp.MsrdUnit : Unit.C;
      tempInCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.TempMtrUp != null) ? args.BenchPath.TempMtrUp.MsrdValLimLo : 5;
      tempInCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.TempMtrUp != null) ? args.BenchPath.TempMtrUp.MsrdValLimHi : 95;
      pressUpCfg.Name = ((args.BenchPath != null) && (args.BenchPath.PressMtrUp != null)) ? args.BenchPath.PressMtrUp.Name : "n/a";
      pressUpCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.PressMtrUp != null)) ? args.BenchPath.PressMtrUp.MsrdFormat : "{0:F2} bar";
      pressUpCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.PressMtrUp != null) ? args.BenchPath.PressMtrUp.MsrdUnit : Unit.bar;
      pressUpCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.PressMtrUp != null) ? args.BenchPath.PressMtrUp.MsrdValLimLo : 0;
      pressUpCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.PressMtrUp != null) ? args.BenchPath.PressMtrUp.MsrdValLimHi : 15;
      electricUpCfg.Name = ((args.BenchPath != null) && (args.BenchPath.ElectricMtrUp != null)) ? args.BenchPath.ElectricMtrUp.Name : "n/a";
      electricUpCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.ElectricMtrUp != null)) ? args.BenchPath.ElectricMtrUp.MsrdFormat : "{0:F2} A";
      electricUpCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.ElectricMtrUp != null) ? args.BenchPath.ElectricMtrUp.MsrdUnit : Unit.Ampere;
      electricUpCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.ElectricMtrUp != null) ? args.BenchPath.ElectricMtrUp.MsrdValLimLo : 0;
      electricUpCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.ElectricMtrUp != null) ? args.BenchPath.ElectricMtrUp.MsrdValLimHi : 15;
      tempOutCfg.Name = ((args.BenchPath != null) && (args.BenchPath.TempMtrDown != null)) ? args.BenchPath.TempMtrDown.Name : "n/a";
      tempOutCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.TempMtrDown != null)) ? args.BenchPath.TempMtrDown.MsrdFormat : "{0:F1} °C";
      tempOutCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.TempMtrDown != null) ? args.BenchPath.TempMtrDown.MsrdUnit : Unit.C;
      tempOutCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.TempMtrDown != null) ? args.BenchPath.TempMtrDown.MsrdValLimLo : 5;
      tempOutCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.TempMtrDown != null) ? args.BenchPath.TempMtrDown.MsrdValLimHi : 95;
      pressDnCfg.Name = ((args.BenchPath != null) && (args.BenchPath.PressMtrDown != null)) ? args.BenchPath.PressMtrDown.Name : "n/a";
      pressDnCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.PressMtrDown != null)) ? args.BenchPath.PressMtrDown.MsrdFormat : "{0:F2} bar";
      pressDnCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.PressMtrDown != null) ? args.BenchPath.PressMtrDown.MsrdUnit : Unit.bar;
      pressDnCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.PressMtrDown != null) ? args.BenchPath.PressMtrDown.MsrdValLimLo : 0;
      pressDnCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.PressMtrDown != null) ? args.BenchPath.PressMtrDown.MsrdValLimHi : 15;
      electricDownCfg.Name = ((args.BenchPath != null) && (args.BenchPath.ElectricMtrDown != null)) ? args.BenchPath.ElectricMtrDown.Name : "n/a";
      electricDownCfg.MsrdFormat = ((args.BenchPath != null) && (args.BenchPath.ElectricMtrDown != null)) ? args.BenchPath.ElectricMtrDown.MsrdFormat : "{0:F2} A";
      electricDownCfg.MsrdUnit = (args.BenchPath != null) && (args.BenchPath.ElectricMtrDown != null) ? args.BenchPath.ElectricMtrDown.MsrdUnit : Unit.Ampere;
      electricDownCfg.MsrdValLimLo = (args.BenchPath != null) && (args.BenchPath.ElectricMtrDown != null) ? args.BenchPath.ElectricMtrDown.MsrdValLimLo : 0;
      electricDownCfg.MsrdValLimHi = (args.BenchPath != null) && (args.BenchPath.ElectricMtrDown != null) ? args.BenchPath.ElectricMtrDown.MsrdValLimHi : 15;
      startValveCfg.Name = ((args.OutputPath != null) && (args.OutputPath.StartValve1 != null)) ? args.OutputPath.StartValve1.Name : "n/a";
      flowMeterCfg.Name = ((args.OutputPath != null) && (args.OutputPath.FlowMeter != null)) ? args.OutputPath.FlowMeter.Name : "n/a";
      flowMeterCfg.MsrdFormat = ((args.OutputPath != null) && (args.OutputPath.FlowMeter != null)) ? args.OutputPath.FlowMeter.MsrdFormat : "{0:F3} m3/h";
      flowMeterCfg.MsrdUnit = (args.OutputPath != null) && (args.OutputPath.FlowMeter != null) ? args.OutputPath.FlowMeter.MsrdUnit : Unit.cu_m3ph;
      flowMeterCfg.MsrdValLimLo = (args.OutputPath != null) && (args.OutputPath.FlowMeter != null) ? args.OutputPath.FlowMeter.MsrdValLimLo : 0;
      flowMeterCfg.MsrdValLimHi = (args.OutputPath != null) && (args.OutputPath.FlowMeter != null) ? args.OutputPath.FlowMeter.MsrdValLimHi : 1600;
      regValveCfg.Name = ((args.OutputPath != null) && (args.OutputPath.RegValve != null)) ? args.OutputPath.RegValve.Name : "n/a";
      tempDivCfg.Name = ((args.OutputPath != null) && (args.OutputPath.TempMtrDiv != null)) ? args.OutputPath.TempMtrDiv.Name : "n/a";
      tempDivCfg.MsrdFormat = ((args.OutputPath != null) && (args.OutputPath.TempMtrDiv != null)) ? args.OutputPath.TempMtrDiv.MsrdFormat : "{0:F1} °C";
      tempDivCfg.MsrdUnit = (args.OutputPath != null) && (args.OutputPath.TempMtrDiv != null) ? args.OutputPath.TempMtrDiv.MsrdUnit : Unit.C;
      tempDivCfg.MsrdValLimLo = (args.OutputPath != null) && (args.OutputPath.TempMtrDiv != null) ? args.OutputPath.TempMtrDiv.MsrdValLimLo : 5;
      tempDivCfg.MsrdValLimHi = (args.OutputPath != null) && (args.OutputPath.TempMtrDiv != null) ? args.OutputPath.TempMtrDiv.MsrdValLimHi : 95;
      diverterCfg.Name = ((args.OutputPath != null) && (args.OutputPath.Diverter != null)) ? args.OutputPath.Diverter.Name : "n/a";
      scaleCfg.Name = ((args.OutputPath != null) && (args.OutputPath.Scale != null)) ? args.OutputPath.Scale.Name : "n/a";
      // Scale capacity falls back to 100 when no scale is configured.
      scaleCfg.Capacity = ((args.OutputPath != null) && (args.OutputPath.Scale != null)) ? args.OutputPath.Scale.Capacity : 100;
      drainValveCfg.Name = ((args.OutputPath != null) && (args.OutputPath.Scale != null) && (args.OutputPath.Scale.DrainValve != null))
        ? args.OutputPath.Scale.DrainValve.Name : "n/a";

      // Compound meters keep fixed names; the series names come from the register readers when
      // they exist, else from fixed names.
      if (metersKind == MetersKind.Compound)
      {
        wm1Cfg.Name = "WM1 main";
        wm2Cfg.Name = "WM1 aux";
      }
      else if (args.MetersPath != null && args.MetersPath.RegisterReaders != null)
      {
        IRegReader[] rg = args.MetersPath.RegisterReaders;
        int startIx = 0;
        int stopIx = ProcessData.WMsCount;
        // startIx becomes the 1-based position of the first non-null reader, and stopIx becomes
        // the 0-based index of the first null after it, which equals the 1-based position of the
        // last reader in that run. For example, readers [null, R, R, R, null] give WM2, WM3 and
        // WM4. If the run reaches the end of the array, stopIx stays ProcessData.WMsCount.
        for (int i = 0; i < rg.Length; i++)
        {
          if (startIx == 0 && rg[i] != null) startIx = i + 1;
          if (startIx != 0 && rg[i] == null)
          {
            stopIx = i;
            break;
          }
        }
        wm1Cfg.Name = string.Format("WM{0}", startIx);
        wm2Cfg.Name = string.Format("WM{0}", startIx + 1);
        wmLastCfg.Name = string.Format("WM{0}", stopIx);
      }
      else
      {
        wm1Cfg.Name = "WM1";
        wm2Cfg.Name = "WM2";
        wmLastCfg.Name = "WMn";
      }

      // Rename component pins
      if ((args.FeedingPath != null) && (args.FeedingPath.Pump != null) && (args.FeedingPath.Pump.Cfg is BuiltIn.Pump.PumpCfg))
      {
        // Bit numbers and inversion are copied only from recognised configuration types: built-in
        // or DanfossVLT pumps, built-in valves, ValveEx valves (BitPosition, never inverted), the
        // Uni diverter and a built-in drain valve. Any other type resets the defaults, so a value
        // from an earlier test never carries over.
        pumpCfg.BitNr = (args.FeedingPath.Pump.Cfg as BuiltIn.Pump.PumpCfg).BitNr;
        pumpCfg.Inverted = (args.FeedingPath.Pump.Cfg as BuiltIn.Pump.PumpCfg).Inverted;
      }
      else if ((args.FeedingPath != null) && (args.FeedingPath.Pump != null) && (args.FeedingPath.Pump.Cfg is MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT.PumpCfg))
      {
        pumpCfg.BitNr = (args.FeedingPath.Pump.Cfg as MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT.PumpCfg).BitNr;
        pumpCfg.Inverted = (args.FeedingPath.Pump.Cfg as MELSAVIA.Rig.Modbus.PumpFM.DanfossVLT.PumpCfg).Inverted;
      }
      else
      {
        pumpCfg.BitNr = DfltPumpBitNr;
        pumpCfg.Inverted = false;
      }
      if ((args.OutputPath != null) && (args.OutputPath.StartValve1 != null) && (args.OutputPath.StartValve1.Cfg is MELSAVIA.Rig.BuiltIn.Valve.ValveCfg))
      {
        startValveCfg.BitNr = (args.OutputPath.StartValve1.Cfg as MELSAVIA.Rig.BuiltIn.Valve.ValveCfg).BitNr;
        startValveCfg.Inverted = (args.OutputPath.StartValve1.Cfg as MELSAVIA.Rig.BuiltIn.Valve.ValveCfg).Inverted;
      }
      else if ((args.OutputPath != null) && (args.OutputPath.StartValve1 != null) && (args.OutputPath.StartValve1.Cfg is BuiltIn.ValveEx.ValveCfg))
      {
        // ValveEx configurations supply BitPosition instead of BitNr and carry no inversion, so
        // Inverted is cleared.
        startValveCfg.BitNr = (args.OutputPath.StartValve1.Cfg as BuiltIn.ValveEx.ValveCfg).BitPosition;
        startValveCfg.Inverted = false;
      }
      else
      {
        startValveCfg.BitNr = DfltStartValveBitNr;
        startValveCfg.Inverted = false;
      }
      if ((args.OutputPath != null) && (args.OutputPath.Diverter != null) && (args.OutputPath.Diverter.Cfg is MELSAVIA.Rig.Uni.Diverter.DiverterCfg))
      {
        diverterCfg.BitNr = (args.OutputPath.Diverter.Cfg as MELSAVIA.Rig.Uni.Diverter.DiverterCfg).BitNr;
        diverterCfg.Inverted = (args.OutputPath.Diverter.Cfg as MELSAVIA.Rig.Uni.Diverter.DiverterCfg).Inverted;
      }
      else
      {
        diverterCfg.BitNr = DfltDiverterBitNr;
        diverterCfg.Inverted = false;
      }
      if ((args.OutputPath != null) && (args.OutputPath.Scale != null) && (args.OutputPath.Scale.DrainValve != null) && (args.OutputPath.Scale.DrainValve.Cfg is MELSAVIA.Rig.BuiltIn.Valve.ValveCfg))
      {
        drainValveCfg.BitNr = (args.OutputPath.Scale.DrainValve.Cfg as MELSAVIA.Rig.BuiltIn.Valve.ValveCfg).BitNr;
        drainValveCfg.Inverted = (args.OutputPath.Scale.DrainValve.Cfg as MELSAVIA.Rig.BuiltIn.Valve.ValveCfg).Inverted;
      }
      else
      {
        drainValveCfg.BitNr = DfltDrainValveBitNr;
        drainValveCfg.Inverted = false;
      }

      // Binds each measured slot to the device that supplies it. 'as' leaves a slot null when the
      // device is missing or does not implement IDrawingItCmpntWithMeasuredVal, and a null slot is
      // drawn as unavailable.
      cmpntWithMeasuredVal[scaleMsrdIx] = (args.OutputPath != null) ? (args.OutputPath.Scale as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[flowMeterMsrdIx] = (args.OutputPath != null) ? (args.OutputPath.FlowMeter as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[tempMtrUpMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.TempMtrUp as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[tempMtrDownMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.TempMtrDown as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[tempMtrDivMsrdIx] = (args.OutputPath != null) ? (args.OutputPath.TempMtrDiv as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[pressMtrUpMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.PressMtrUp as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[pressMtrDownMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.PressMtrDown as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[electricMtrUpMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.ElectricMtrUp as IDrawingItCmpntWithMeasuredVal) : null;
      cmpntWithMeasuredVal[electricMtrDownMsrdIx] = (args.BenchPath != null) ? (args.BenchPath.ElectricMtrDown as IDrawingItCmpntWithMeasuredVal) : null;

      // Setpoint slots are bound the same way: the regulating valve to slot 1 and the pump to slot
      // 0.
      cmpntWithSetpoint[regValveSetpIx] = (args.OutputPath != null) ? (args.OutputPath.RegValve as IDrawingItCmpntWithSetpoint) : null;
      cmpntWithSetpoint[pumpSetpIx] = (args.FeedingPath != null) ? (args.FeedingPath.Pump as IDrawingItCmpntWithSetpoint) : null;

      // Shows current values at once instead of waiting for the next tick, using
      // ControlBoardMain's route when a control board exists and route 0 otherwise.
      UpdateRouteMsrdValuesAndSetpoints((StateMachine.ControlBoardMain != null) ? StateMachine.ControlBoardMain.Route : 0);

      processDrawingCtrl.SupressRedraws = false;
    }

    /// <summary>
    /// Refreshes live values on each state machine tick: first the test data rows, then the meter
    /// rows during a running test, then the schematic. Everything is inside one try, so a failure
    /// in any step skips the rest of that tick and is logged.
    /// </summary>
    private void OnStateMachineTick(object sender, StateMachineTickEventArgs args)
    {
      log.DebugFormat("OnStateMachineTick: startMassIx={0} massIx={1} volumeIx={2} refErrorIx={3} itemsCount={4}",
        startMassIx, massIx, volumeIx, refErrorIx, testDataListView.Items.Count);

      try
      {
        // refErrorIx is the highest stored row index, so checking it against the item count also
        // covers the start mass, mass and volume rows. An index of 0 means the table has not been
        // built.
        if ((refErrorIx != 0) && (testDataListView.Items.Count > refErrorIx))
        {
          // The mass row shows weight gained since the start: StartMass 12.5 and Mass 112.5 give
          // 100. Both values are converted to ProcessData.MassUnit and printed with six
          // significant digits.
          if (ProcessData.StartMass.Valid)
          {
            double val = Units.ConvertTo(ProcessData.MassUnit, ProcessData.StartMass.Val);
            testDataListView.Items[startMassIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 6));
            val = Units.ConvertTo(ProcessData.MassUnit, ProcessData.Mass - ProcessData.StartMass.Val);
            testDataListView.Items[massIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 6));
          }
          else
          {
            testDataListView.Items[startMassIx].SubItems[1].Text = "---";
            testDataListView.Items[massIx].SubItems[1].Text = "---";
          }

          // Only the diverter test derives volume by weighing. Density comes from the mean of
          // inlet and outlet temperature and of inlet and outlet pressure. For example, a gain of
          // 100, buoyancy 1.001 and density 998 give 1000 × 1.001 × 100 / 998 ≈ 100.30.
          if (StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.FlyingStartStopTestWithDiverter)
          {
            double density = Formulas.WaterDensityFromTempPress(
              (ProcessData.TempUp.Val + ProcessData.TempDown.Val) / 2, (ProcessData.PressUp.Val + ProcessData.PressDown.Val) / 2);

            double msrdVolume = 1000 * Formulas.Buoyancy() * (ProcessData.Mass - ProcessData.StartMass.Val) / density;

            // ErrorFromVolumes gets the reference flow meter volume (LtrPerPulse × RefPulses)
            // first and the weighed volume second; without a flow meter the first argument is 0.
            double err = Formulas.ErrorFromVolumes(((ProcessData.Devices != null) && (ProcessData.Devices.FlowMeter != null))
              ? (ProcessData.Devices.FlowMeter.LtrPerPulse * ProcessData.RefPulses) : 0, msrdVolume);

            double val = Units.ConvertTo(ProcessData.VolumeUnit, msrdVolume);
            testDataListView.Items[volumeIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
            testDataListView.Items[refErrorIx].SubItems[1].Text = err.ToString(Utils.SignificantDigitsToFmt(err, 3));
          }
          else if (StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.FlyingStartStopTest)
          {
            // Without the diverter, the volume row shows the reference flow meter volume and the
            // error row shows '---'.
            double msrdVolume = ((ProcessData.Devices != null) && (ProcessData.Devices.FlowMeter != null))
              ? (ProcessData.Devices.FlowMeter.LtrPerPulse * ProcessData.RefPulses) : 0;

            double val = Units.ConvertTo(ProcessData.VolumeUnit, msrdVolume);

            testDataListView.Items[volumeIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
            testDataListView.Items[refErrorIx].SubItems[1].Text = "---";
          }
          else if (StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.StandingStartStopTest)
          {
            // Keep last value as is
          }
          else
          {
            // Any other activity clears both rows.
            testDataListView.Items[volumeIx].SubItems[1].Text = "---";
            testDataListView.Items[refErrorIx].SubItems[1].Text = "---";
          }
        }

        IRegReader[] wmRegs = ProcessData.RegisterReaders;

        // Meter rows change only while one of the three test activities runs and both a flow meter
        // and register readers exist; otherwise they keep their last texts.
        if ((ProcessData.Devices != null) && (ProcessData.Devices.FlowMeter != null) && (wmRegs != null) &&
            (StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.FlyingStartStopTest ||
            StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.FlyingStartStopTestWithDiverter ||
            StateMachine.ControlBoardMain.Activity == ControlBoard.Activity.StandingStartStopTest))
        {
          if (metersKind == MetersKind.Single)
          {
            // Register reader i feeds row i, and a reader with zero pulses is skipped so its row
            // keeps its earlier text. For example, 2000 pulses at 0.01 LtrsPerPulse give 20,
            // compared with a reference of 1990 × 0.01 = 19.9.
            for (int i = 0; i < Data.WMsCount; i++)
            {
              if (i < metersListView.Items.Count && i < wmRegs.Length)
              {
                ListViewItem lvi = metersListView.Items[i];

                IRegReader reg = wmRegs[i];

                if (reg != null && reg.WMPulses != 0)
                {
                  double volume = reg.WMPulses * reg.LtrsPerPulse;
                  double refVolume = reg.WMRefPulses * ProcessData.Devices.FlowMeter.LtrPerPulse;

                  double err = Formulas.ErrorFromVolumes(volume, refVolume);

                  double val = Units.ConvertTo(ProcessData.VolumeUnit, volume);

                  lvi.SubItems[(int)Column.Error].Text = err.ToString(Utils.SignificantDigitsToFmt(err, 2));
                  lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
                  lvi.SubItems[(int)Column.Pulses].Text = reg.WMPulses.ToString();
                  lvi.SubItems[(int)Column.RefPulses].Text = reg.WMRefPulses.ToString();
                  lvi.SubItems[(int)Column.PulsesPerLtr].Text = reg.PulsesPerLtr.ToString();

                  // Only S640Stream readers supply a serial, their PcbNumber, which overwrites the
                  // serial column.
                  if (reg is S640Stream) lvi.SubItems[(int)Column.SerialNr].Text = (reg as S640Stream).PcbNumber.ToString();
                }
              }
            }
          }
          else if (metersKind == MetersKind.Compound)
          {
            // Compound meter i uses readers 2i (main) and 2i+1 (aux) and rows 3i (total), 3i+1
            // (main) and 3i+2 (aux); for i = 1 that means readers 2 and 3 and rows 3 to 5. The
            // bounds check tests the highest row and reader used.
            for (int i = 0; i < Data.CompoundWMsCount; i++)
            {
              if ((3 * i) + 2 < metersListView.Items.Count && (2 * i) + 1 < wmRegs.Length)
              {
                IRegReader reg1 = wmRegs[2 * i];
                IRegReader reg2 = wmRegs[(2 * i) + 1];

                if (reg1 != null && reg2 != null)
                {
                  double volume1 = reg1.WMPulses * reg1.LtrsPerPulse;
                  double volume2 = reg2.WMPulses * reg2.LtrsPerPulse;
                  double volume = volume1 + volume2;
                  // The total volume is the sum of both parts. It is compared with a reference
                  // volume taken from the larger of the two reference pulse counts, for example
                  // max(1000, 998) × LtrPerPulse.
                  double refVolume = Math.Max(reg1.WMRefPulses, reg2.WMRefPulses) * ProcessData.Devices.FlowMeter.LtrPerPulse;

                  double err = Formulas.ErrorFromVolumes(volume, refVolume);

                  double val1 = Units.ConvertTo(ProcessData.VolumeUnit, volume1);
                  double val2 = Units.ConvertTo(ProcessData.VolumeUnit, volume2);
                  double val = Units.ConvertTo(ProcessData.VolumeUnit, volume);

                  ListViewItem lvi = metersListView.Items[3 * i];

                  lvi.SubItems[(int)Column.Error].Text = err.ToString(Utils.SignificantDigitsToFmt(err, 2));
                  lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));

                  // Reference pulses in the total row are written only when the main reader has
                  // counted some.
                  if (reg1.WMRefPulses != 0)
                  {
                    lvi.SubItems[(int)Column.RefPulses].Text = reg1.WMRefPulses.ToString();
                  }

                  lvi = metersListView.Items[(3 * i) + 1];

                  if (reg1.WMPulses != 0)
                  {
                    lvi.SubItems[(int)Column.Volume].Text = val1.ToString(Utils.SignificantDigitsToFmt(val1, 5));
                    lvi.SubItems[(int)Column.Pulses].Text = reg1.WMPulses.ToString();
                    lvi.SubItems[(int)Column.RefPulses].Text = reg1.WMRefPulses.ToString();
                  }

                  // Pulses per litre are written on every tick, even when a part has counted no
                  // pulses.
                  lvi.SubItems[(int)Column.PulsesPerLtr].Text = reg1.PulsesPerLtr.ToString();

                  lvi = metersListView.Items[(3 * i) + 2];

                  if (reg2.WMPulses != 0)
                  {
                    lvi.SubItems[(int)Column.Volume].Text = val2.ToString(Utils.SignificantDigitsToFmt(val2, 5));
                    lvi.SubItems[(int)Column.Pulses].Text = reg2.WMPulses.ToString();
                    lvi.SubItems[(int)Column.RefPulses].Text = reg2.WMRefPulses.ToString();
                  }

                  lvi.SubItems[(int)Column.PulsesPerLtr].Text = reg2.PulsesPerLtr.ToString();
                }
              }
            }
          }
          else if (metersKind != MetersKind.None)
          {
            // Any other kind that is not None has no per-meter layout here, so the data columns
            // are blanked.
            foreach (var item in metersListView.Items)
            {
              (item as ListViewItem).SubItems[(int)Column.Error].Text = string.Empty;
              (item as ListViewItem).SubItems[(int)Column.Volume].Text = string.Empty;
              (item as ListViewItem).SubItems[(int)Column.Pulses].Text = string.Empty;
              (item as ListViewItem).SubItems[(int)Column.RefPulses].Text = string.Empty;
              (item as ListViewItem).SubItems[(int)Column.PulsesPerLtr].Text = string.Empty;
            }
          }
        }
        // Reached on every tick that does not throw, whether or not a test is running, so the
        // schematic follows the route and values reported by the state machine.
        UpdateRouteMsrdValuesAndSetpoints(args.Route);
      }
      catch (Exception ex)
      {
        log.ErrorFormat("ProcessTabPageCtrl.OnStateMachineTick() failed: {0}", ex.Message);
        
        if (ex.InnerException != null)
        {
          // Fatal-level entries add the inner exception message and the stack trace to the error
          // line above.
          log.FatalFormat("InnerMessage : {0}", ex.InnerException.Message);
        }
        log.FatalFormat("StackTrace   : {0}{1}", Environment.NewLine, ex.StackTrace);
      }
    }

    /// <summary>
    /// Copies the current values of the bound components into the drawing control's arrays, index
    /// by index. Both sets of arrays are sized from the same counters in InitializeDrawing, so a
    /// slot index is valid in each. An unbound slot is shown as not available, with value 0 and
    /// empty alternative text.
    /// </summary>
    private void UpdateRouteMsrdValuesAndSetpoints(UInt128 route)
    {
      processDrawingCtrl.Route = route;

      for (int i = 0; i < cmpntWithMeasuredVal.Length; i++)
      {
        if (cmpntWithMeasuredVal[i] != null)
        {
          processDrawingCtrl.MsrmntAvailableFlags[i] = cmpntWithMeasuredVal[i].MsrmntAvailable;
          processDrawingCtrl.MeasuredValues[i] = cmpntWithMeasuredVal[i].MeasuredVal;
          processDrawingCtrl.AltStrings[i] = cmpntWithMeasuredVal[i].AltString;
        }
        else
        {
          processDrawingCtrl.MsrmntAvailableFlags[i] = false;
          processDrawingCtrl.MeasuredValues[i] = 0;
          processDrawingCtrl.AltStrings[i] = string.Empty;
        }
      }

      for (int i = 0; i < cmpntWithSetpoint.Length; i++)
      {
        // An unbound setpoint slot is drawn as 0.
        processDrawingCtrl.Setpoints[i] = (cmpntWithSetpoint[i] != null) ? cmpntWithSetpoint[i].SetpointVal : 0;
      }
    }

    private void OnCompoundDetection(object sender, CompoundDetectionEventArgs args)
    {
      // Appends each detection message as a new line after the earlier ones.
      compoundDetectionTextBox.AppendText(args.Message + Environment.NewLine);
    }

    private void OnFlowDetected(object sender, FlowDetectedEventArgs args)
    {
      // Checking against testtimeIx, the highest row written here, ensures the Q from, Q to and
      // test time rows exist. The detected flow range replaces the planned Q values with three
      // significant digits, and test time is shown with one decimal.
      if ((args != null) && (testDataListView.Items.Count > testtimeIx))
      {
        double val = Units.ConvertTo(ProcessData.FlowUnit, args.Qfrom);
        testDataListView.Items[qfromIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 3));

        val = Units.ConvertTo(ProcessData.FlowUnit, args.Qto);
        testDataListView.Items[qtoIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 3));

        testDataListView.Items[testtimeIx].SubItems[1].Text = args.TestTime.ToString("F1");
      }
    }

    /// <summary>
    /// Writes the final results of a finished test over the live values, first in the test data
    /// table and then per meter.
    /// </summary>
    private void OnTestCompleted(object sender, TestCompletedEventArgs args)
    {
      // Needs the test result, the register readers and the batch's water meter list. The list is
      // indexed up to the meter count for the current kind, so it must hold that many entries.
      if ((args.TestRslt != null) && (ProcessData.RegisterReaders != null) && ProcessData.BatchRslts != null && ProcessData.BatchRslts.Batch != null && ProcessData.BatchRslts.Batch.WaterMeters != null)
      {
        double val = Units.ConvertTo(ProcessData.VolumeUnit, args.TestRslt.VolumeCTV);
        testDataListView.Items[volumeIx].SubItems[1].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
        // Reference error shows the result's ErrorMaster with three significant digits, and volume
        // shows VolumeCTV in the current volume unit.
        testDataListView.Items[refErrorIx].SubItems[1].Text = args.TestRslt.ErrorMaster.ToString(Utils.SignificantDigitsToFmt(args.TestRslt.ErrorMaster, 3));

        int wmsCount = (metersKind == MetersKind.Compound) ? Data.CompoundWMsCount : Data.WMsCount;
        int rMeasuredValCount = ((metersKind == MetersKind.Compound) ? 3 * Data.CompoundWMsCount : Data.WMsCount);

        // If the rows do not match the current kind, for example 6 rows when 4 compound meters
        // need 12, the table is rebuilt without Tags or serial numbers.
        if (metersListView.Items.Count != rMeasuredValCount)
        {
          InitializeTableOfMeters(metersListView, metersKind, wmsCount);
        }
        if (args.TestRslt != null)
        {
          for (int i = 0; i < wmsCount; i++)
          {
            WaterMeter wm = ProcessData.BatchRslts.Batch.WaterMeters[i];

            // Rows for missing or disabled meters are left as they are.
            if (wm != null && (wm.Disabled == false))
            {
              if (metersKind == MetersKind.Single)
              {
                // For single meters, the result with CompoundMeterId 0 that belongs to this test
                // fills the row, including the serial number when the result has one.
                MeterTestRslt mtr = wm.MeterTestRslts.FirstOrDefault(x => x.TestRslt == args.TestRslt && x.CompoundMeterId == 0);

                if (mtr != null)
                {
                  if (i < metersListView.Items.Count)
                  {
                    ListViewItem lvi = metersListView.Items[i];

                    lvi.SubItems[(int)Column.Error].Text = mtr.Error.ToString(Utils.SignificantDigitsToFmt(mtr.Error, 3));
                    val = Units.ConvertTo(ProcessData.VolumeUnit, mtr.VolumeMeter);
                    lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
                    lvi.SubItems[(int)Column.Pulses].Text = mtr.PulsesMeter.ToString();
                    lvi.SubItems[(int)Column.RefPulses].Text = mtr.PulsesMaster.ToString();

                    if (!string.IsNullOrEmpty(mtr.SerialNr()))
                    {
                      lvi.SubItems[(int)Column.SerialNr].Text = mtr.SerialNr();
                    }
                  }
                }
              }
              else if (metersKind == MetersKind.Compound)
              {
                // For compound meters, CompoundMeterId 3 fills the total row 3i with error, volume
                // and reference pulses, 1 fills the main row 3i+1 and 2 fills the aux row 3i+2,
                // each with its own volume, pulses and serial number. Cells that do not apply to a
                // row are set to '---'.
                MeterTestRslt mtr1 = wm.MeterTestRslts.FirstOrDefault(x => x.TestRslt == args.TestRslt && x.CompoundMeterId == 3);
                MeterTestRslt mtr2 = wm.MeterTestRslts.FirstOrDefault(x => x.TestRslt == args.TestRslt && x.CompoundMeterId == 1);
                MeterTestRslt mtr3 = wm.MeterTestRslts.FirstOrDefault(x => x.TestRslt == args.TestRslt && x.CompoundMeterId == 2);

                if (mtr1 != null)
                {
                  if ((3 * i) < metersListView.Items.Count)
                  {
                    ListViewItem lvi = metersListView.Items[3 * i];
                    lvi.SubItems[(int)Column.Error].Text = mtr1.Error.ToString(Utils.SignificantDigitsToFmt(mtr1.Error, 3));
                    val = Units.ConvertTo(ProcessData.VolumeUnit, mtr1.VolumeMeter);
                    lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));

                    lvi.SubItems[(int)Column.Pulses].Text = "---";

                    lvi.SubItems[(int)Column.RefPulses].Text = mtr1.PulsesMaster.ToString();
                  }
                }

                if (mtr2 != null)
                {
                  if ((3 * i) + 1 < metersListView.Items.Count)
                  {
                    ListViewItem lvi = metersListView.Items[(3 * i) + 1];
                    lvi.SubItems[(int)Column.Error].Text = "---";
                    val = Units.ConvertTo(ProcessData.VolumeUnit, mtr2.VolumeMeter);
                    lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
                    lvi.SubItems[(int)Column.Pulses].Text = mtr2.PulsesMeter.ToString();
                    lvi.SubItems[(int)Column.RefPulses].Text = "---";
                    if (!string.IsNullOrEmpty(mtr2.SerialNr()))
                    {
                      lvi.SubItems[(int)Column.SerialNr].Text = mtr2.SerialNr();
                    }
                  }
                }

                if (mtr3 != null)
                {
                  if ((3 * i) + 2 < metersListView.Items.Count)
                  {
                    ListViewItem lvi = metersListView.Items[(3 * i) + 2];
                    lvi.SubItems[(int)Column.Error].Text = "---";
                    val = Units.ConvertTo(ProcessData.VolumeUnit, mtr3.VolumeMeter);
                    lvi.SubItems[(int)Column.Volume].Text = val.ToString(Utils.SignificantDigitsToFmt(val, 5));
                    lvi.SubItems[(int)Column.Pulses].Text = mtr3.PulsesMeter.ToString();
                    lvi.SubItems[(int)Column.RefPulses].Text = "---";

                    if (!string.IsNullOrEmpty(mtr3.SerialNr()))
                    {
                      lvi.SubItems[(int)Column.SerialNr].Text = mtr3.SerialNr();
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    private void ProcessTabPageCtrl_Paint(object sender, PaintEventArgs e)
    {
      this.CreateGraphics();
    }
  }
}
