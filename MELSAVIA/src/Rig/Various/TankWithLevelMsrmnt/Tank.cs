/*
 * Converts a measured liquid level into a volume for a drain tank, either directly through the
 * Volume property or as a stepwise read operation. Initialize picks the configured level meter,
 * falling back to a manual one, and tries to load a height-to-volume calibration file.
 * Level2Volume then uses that table if it loaded, or else a fixed curve chosen by the configured
 * capacity. A read starts with one of the three ...VolumeOp calls, which return the tank itself.
 * The caller then calls Start, polls Run until it yields VolumeDone, and must call Stop before the
 * next read, because only Stop returns currentOp to None.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using log4net;
using MELSAVIA.Boxes;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;
using MELSAVIA.Rig.Scales;
using Config;

namespace MELSAVIA.Rig.Various.TankWithLevelMsrmnt
{
  public class Tank : TankDraining, IScaleOrTank, IVolumeMeter, IOperation
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(Tank));

    private readonly TankCfg tankCfg;

    /// <summary>
    /// Set by Initialize from the result of LoadCalibrationTable; while false the calib arrays stay
    /// null and are not read.
    /// </summary>
    private bool useCalibTable = false;
    /// <summary>
    /// Strictly increasing heights, paired index by index with calibVolume; both arrays always have
    /// the same length.
    /// </summary>
    private double[] calibHeight;
    private double[] calibVolume;

    /// <summary>
    /// Blocks a second read from starting: the ...VolumeOp methods set it and only Stop clears it.
    /// </summary>
    private CurrentOp currentOp;

    /// <summary>
    /// Caller's box from the last ...VolumeOp call; Run writes the converted volume into its Val.
    /// </summary>
    private DoubleBox volumeBox;
    private double sdev;


    private ILevelMeter levelMeter;
    private ILevelMeter manualLevelMeter;
    /// <summary>
    /// Receives the raw level from readLevelOp, which Run then converts into volumeBox.
    /// </summary>
    private DoubleBox levelBox;

    private IOperation readLevelOp;

    private IValve drainValve2;

    public override string ToString()
    {
      return $"{ClassName}({Cfg.ToString(-1)})";
    }

    // *********** Interface implementation

    public double Capacity { get { return tankCfg.Capacity; } }
    public int EmptyTimeSec { get { return tankCfg.DrainTimeSec; } }

    public IValve DrainValve2 { get { return drainValve2; } }

    public string Format { get { return "F3"; } } 

    public enum CurrentOp { None, ReadVolume, ReadStableVolume, ManualReadVolume };

    /// <summary>
    /// Reads the meter's current Level and converts it at once, outside the ReadVolumeOp sequence.
    /// </summary>
    public double Volume { get { return Level2Volume(levelMeter.Level); } }

    //********** Constructor/Distructor

    public Tank() { }

    public Tank(IComponentCfg cfg) : base(cfg)
    {
      tankCfg = cfg as TankCfg;

      log.Warn(ToString());
    }

    public override void Initialize()
    {
      base.Initialize();

      currentOp = CurrentOp.None;
      levelBox = new DoubleBox();
      
      // Null when the name does not resolve to an IValve.
      drainValve2 = MelsaviaComponents.FindComponent(tankCfg.DrainValve2) as IValve;

      manualLevelMeter = new ManualLevelMsrmnt.ManualLevelMsrmnt();

      levelMeter = MelsaviaComponents.FindComponent(tankCfg.LevelMeasurement) as ILevelMeter;

      // The as cast also gives null when the named component exists but is not an ILevelMeter, so
      // that case falls back to manual entry too.
      if (levelMeter == null)
      {
        levelMeter = manualLevelMeter; // it cannot fail, TECO should go and fill the level info manuually
      }

      // If loading fails, the capacity-based curves stay in use.
      useCalibTable = LoadCalibrationTable(tankCfg.CalibrationTable);
    }

    public override bool IsEmpty()
    {
      return false; // because it's never empty, 
                    // just drains that last bit and 
                    // automaticaly follows with filling up cycle
    }

    /// <summary>
    /// Compares against the live Volume inclusively, so a volume exactly at thld counts as more.
    /// </summary>
    public override bool ContainsMoreThen(float thld)
    {
      return Volume >= thld;
    }

    // reads level-volume pairs and fills calibVolume and calibHeight arrays;
    // returns true if has been successful
    private bool LoadCalibrationTable(string pathName)
    {
      try
      {
        IList<double> height = new List<double>();
        IList<double> volume = new List<double>();
        // Each line must be "height;volume" with two invariant-culture numbers. AllowDecimalPoint
        // alone rejects signs, exponents and surrounding spaces.
        using (TextReader textReader = new StreamReader(pathName))
        {
          while (true)
          {
            string str = textReader.ReadLine();
            if (str == null) break;

            string[] arr = str.Split(';');
            // The first line that does not have two fields or does not parse ends the read quietly
            // and keeps the rows before it; a blank line stops reading there.
            if (arr.Length != 2) break;
            if (!double.TryParse(arr[0], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double h) ||
                !double.TryParse(arr[1], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double v))
            {
              break;
            }

            // test monotonically increasing values of height
            if (height.Count > 0 && h <= height[height.Count - 1])
            {
              throw new Exception("Calibration file content error: height is not monotonically increasing");
            }

            height.Add(h);
            volume.Add(v);
          }
        }

        if (height.Count == 0 || height.Count != volume.Count)
        {
          throw new Exception("No data in the calibration file");
        }

        calibHeight = new double[height.Count];
        calibVolume = new double[height.Count];
        for (int i = 0; i < height.Count; i++)
        {
          calibHeight[i] = height[i];
          calibVolume[i] = volume[i];
        }

        log.WarnFormat("calibration table {0} was successfully loaded.", pathName);

        return true;
      }
      catch (Exception)
      {
        // Any exception, including a missing or unreadable file, becomes false, so the tank still
        // starts with the built-in curves.
        log.Warn("calibration table was NOT loaded.");
        return false;
      }
    }

    /// <summary>
    /// Uses the loaded table first, then a curve picked by Capacity (2000 to 2220 or 10000 to
    /// 10850, both inclusive). Any other capacity without a table gives 0; the default Capacity of
    /// 2000 selects the small curve.
    /// </summary>
    private double Level2Volume(double h)
    {
      if (useCalibTable)
      {
        return Level2VolumeTable(h);
      }

      if (Capacity >= 2000 && Capacity <= 2220)
      {
        return Level2VolumeZalratiaSmall(h);
      }

      if (Capacity >= 10000 && Capacity <= 10850)
      {
        return Level2VolumeZalratiaLarge(h);
      }

      return 0;
    }

    // lineary interpolate values defined in calibHeight/calibHeight tables
    private double Level2VolumeTable(double h)
    {
      // Heights below the first row clamp to the first volume, and heights beyond the last row
      // clamp to the last volume in the final return.
      if (h <= calibHeight[0])
      {
        return calibVolume[0];
      }

      for (int i = 1; i < calibHeight.Length; i++)
      {
        if (h <= calibHeight[i])
        {
          double h1 = calibHeight[i - 1];
          double h2 = calibHeight[i];
          double v1 = calibVolume[i - 1];
          double v2 = calibVolume[i];

          // Example: rows (100;50) and (200;150) with h = 150 give 50 + 100 * 50 / 100 = 100.
          return v1 + (v2 - v1) * (h - h1) / (h2 - h1);
        }
      }

      return calibVolume[calibHeight.Length - 1];
    }

    private double Level2VolumeZalratiaSmall(double h)
    {
      // Gives 0 below 150, a cubic in h from 150 up to 1265, and a flat 2220 from 1265 on.
      if (h < 150) return 0;
      if (h < 1265) return -302.70018 + 2.0099983 * h - 3.4838627E-05 * h * h + 1.8667691E-08 * h * h * h;

      return 2220;
    }

    private double Level2VolumeZalratiaLarge(double h)
    {
      // Piecewise: 0 up to H0, then a straight line to the first quadratic's value at H1, that
      // quadratic up to H2, then a straight line to the second quadratic at H3, that quadratic up
      // to H4, then held at its value at H4.
      double H0 = 150;

      double H1 = 890;
      double H2 = 1075;
      double H3 = 1320;
      double H4 = 1505;

      if (h <= H0) return 0;
      if (h < H1)
      {
        // These calls only evaluate boundaries that land in non-recursive branches (H0 gives 0, H1
        // and H2 the first quadratic, H3 and H4 the second), so recursion stops after one level.
        double V0 = Level2VolumeZalratiaLarge(H0);
        double V1 = Level2VolumeZalratiaLarge(H1);
        return V0 + (V1 - V0) * (h - H0) / (H1 - H0);
      }
      if (h <= H2) return -818.19344 + 5.8227917 * h + 0.00010646841 * h * h;
      if (h < H3)
      {
        double V2 = Level2VolumeZalratiaLarge(H2);
        double V3 = Level2VolumeZalratiaLarge(H3);
        return V2 + (V3 - V2) * (h - H2) / (H3 - H2);
      }
      if (h <= H4) return 1002.1633 + 4.7686186 * h + 0.0011826136 * h * h;
      return Level2VolumeZalratiaLarge(H4);
    }

    public IOperation ReadVolumeOp(ref DoubleBox volume)
    {
      // Rejects a new read while one is still in progress (Stop not yet called) instead of
      // overwriting volumeBox and readLevelOp.
      if (currentOp != CurrentOp.None) throw new System.Exception("Sequence error");

      volumeBox = volume;

      // Creates the level operation now; it begins only when Start is called.
      readLevelOp = levelMeter.ReadLevelOp(ref levelBox);

      currentOp = CurrentOp.ReadVolume;

      return this;
    }

    public IOperation ReadStableVolumeOp(ref DoubleBox volume, double sdev)
    {
      if (currentOp != CurrentOp.None) throw new System.Exception("Sequence error");

      volumeBox = volume;
      this.sdev = sdev;

      // sdev goes to the meter, which decides when the level counts as stable.
      readLevelOp = levelMeter.ReadStableLevelOp(ref levelBox, sdev);

      currentOp = CurrentOp.ReadStableVolume;

      return this;
    }

    public IOperation ManualReadVolumeOp(ref DoubleBox volume)
    {
      if (currentOp != CurrentOp.None) throw new System.Exception("Sequence error");

      volumeBox = volume;

      // Always uses the manual meter, even when a real level meter is configured.
      readLevelOp = manualLevelMeter.ReadLevelOp(ref levelBox);

      currentOp = CurrentOp.ManualReadVolume;

      return this;
    }

    // ******** IOperation impl.

    public void Start()
    {
      // Valid only after one of the ...VolumeOp methods has set readLevelOp.
      readLevelOp.Start();
    }

    public Event Run()
    {
      Event e = readLevelOp.Run();

      // Any event other than LevelDone, whatever the meter reports, is passed on as Busy.
      if (e == Event.LevelDone)
      {
        volumeBox.Val = Level2Volume(levelBox.Val);
        return Event.VolumeDone;
      }

      return Event.Busy;
    }

    public void Stop()
    {
      // currentOp is cleared before the meter is stopped, so it is None even if readLevelOp.Stop
      // throws.
      currentOp = CurrentOp.None;
      readLevelOp.Stop();
    }
  }
}
