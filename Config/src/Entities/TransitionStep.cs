/*
 * Models one numbered step of a transition sequence: its duration, message, end condition, and
 * valve and pump settings. It also moves the step to and from a line-based text format. Export
 * writes eight lines in a fixed order, and Import reads them back in that same order. Compare
 * reads the same eight lines and reports each field that differs. All three must keep one field
 * order, or every later field shifts.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Config.Entities
{
  public class TransitionStep : IHasItemNr, IHasValves
  {
    public virtual int Id { get; protected set; }

    public virtual int ItemNr { get; set; }
    public virtual int Duration { get; set; }

    public virtual string Message { get; set; }

    public virtual string EndCondition { get; set; }
    public virtual string ValvesOpen { get; set; }
    public virtual string ValvesClose { get; set; }
    public virtual string RegulValvesPct { get; set; }
    public virtual string PumpWithFMPcts { get; set; }

    // Parent
    public virtual TransitionSequence TransitionSequence { get; set; }

    public TransitionStep() 
    {
      // Defaults are Duration 5 and EndCondition "None". The two-argument constructor chains here,
      // so imported and cloned steps start from these values.
      Duration = 5;
      EndCondition = "None";
    }

    public TransitionStep(int itemNr, TransitionSequence sequence) : this()
    {
      ItemNr = itemNr;
      TransitionSequence = sequence;
    }

    public virtual TransitionStep Clone()
    {
      // The clone shares the same parent sequence reference and has no Id of its own. A caller
      // placing it in another sequence must reassign TransitionSequence.
      TransitionStep theClone = new TransitionStep(this.ItemNr, this.TransitionSequence);
      theClone.Duration = Duration;
      theClone.Message = Message;
      theClone.EndCondition = EndCondition;
      theClone.ValvesOpen = ValvesOpen;
      theClone.ValvesClose = ValvesClose;
      theClone.RegulValvesPct = RegulValvesPct;
      theClone.PumpWithFMPcts = PumpWithFMPcts;

      return theClone;
    }

    /// <summary>
    /// The indent goes before every field, not just once. All fields stay on one line, which ends
    /// with a newline.
    /// </summary>
    public virtual string ToString(string indent)
    {
      string res = "";
      res += indent + "ItemNr = " + ItemNr.ToString() + ", ";
      res += indent + "Duration = " + Duration.ToString() + ", ";
      res += indent + "Message = " + Message + ", ";
      res += indent + "EndCondition = " + EndCondition + ", ";
      res += indent + "ValvesOpen = " + ValvesOpen + ", ";
      res += indent + "ValvesClose = " + ValvesClose + ", ";
      res += indent + "RegulValvesPct = " + RegulValvesPct + ", ";
      res += indent + "PumpsWithFMPct = " + PumpWithFMPcts + Environment.NewLine;

      return res;
    }

    public virtual void Export(StreamWriter output)
    {
      // Invariant culture writes the numbers so Import parses them the same way on any regional
      // settings.
      CultureInfo ci = CultureInfo.InvariantCulture;

      output.WriteLine(ItemNr.ToString(ci));
      output.WriteLine(Duration.ToString(ci));
      output.WriteLine(Message);
      output.WriteLine(EndCondition);
      output.WriteLine(ValvesOpen);
      output.WriteLine(ValvesClose);
      output.WriteLine(RegulValvesPct);
      output.WriteLine(PumpWithFMPcts);
    }

    public static TransitionStep Import(StreamReader input, TransitionSequence newSequence)
    {
      string beginStr = input.ReadLine();
      // An empty or missing first line ends the list of steps, so null is returned instead of a
      // step.
      if (String.IsNullOrEmpty(beginStr)) return null;

      CultureInfo ci = CultureInfo.InvariantCulture;
      int itemNr = Int32.Parse(beginStr, ci);

      TransitionStep step = new TransitionStep(itemNr, newSequence);

      // A missing or non-numeric duration line makes Int32.Parse throw, so a truncated file fails
      // here rather than giving a partial step.
      step.Duration = Int32.Parse(input.ReadLine(), ci);
      step.Message = input.ReadLine();
      step.EndCondition = input.ReadLine();
      step.ValvesOpen = input.ReadLine();
      step.ValvesClose = input.ReadLine();
      step.RegulValvesPct = input.ReadLine();
      step.PumpWithFMPcts = input.ReadLine();

      return step;
    }

    public virtual string Compare(StreamReader inp)
    {
      StringBuilder res = new StringBuilder();
      // For example, a duration of 5 against 7 in the file appends "Step 3 : Duration = 5" and
      // then " (in the file 7)".
      string diffFormat = "Step " + ItemNr.ToString() + " : " + "{0} = {1}\r\n (in the file {2})\r\n";
      string line;
      CultureInfo ci = CultureInfo.InvariantCulture;

      string itemNrStr = inp.ReadLine();
      // When the step is absent from the file, one message is returned and only its first line has
      // been consumed.
      if (String.IsNullOrEmpty(itemNrStr)) return "TransitionStep " + ItemNr.ToString() + " is missing in the compared file\r\n";
      
      if (ItemNr.ToString() != itemNrStr) 
        res.AppendFormat(diffFormat, "ItemNr", ItemNr, itemNrStr);

      line = inp.ReadLine();
      if (line != Duration.ToString(ci)) 
        res.AppendFormat(diffFormat, "Duration", Duration.ToString(ci), line);

      line = inp.ReadLine();
      // A null field compares as empty because WriteLine writes null as an empty line. An exported
      // null therefore reads back without a reported difference.
      if (line != (Message ?? "")) 
        res.AppendFormat(diffFormat, "Message", Message, line);
      
      line = inp.ReadLine();
      if (line != (EndCondition ?? "")) 
        res.AppendFormat(diffFormat, "EndCondition", EndCondition, line);
      
      line = inp.ReadLine();
      if (line != (ValvesOpen ?? "")) 
        res.AppendFormat(diffFormat, "ValvesOpen", ValvesOpen, line);
      
      line = inp.ReadLine();
      if (line != (ValvesClose ?? "")) 
        res.AppendFormat(diffFormat, "ValvesClose", ValvesClose, line);
      
      line = inp.ReadLine();
      if (line != (RegulValvesPct ?? "")) 
        res.AppendFormat(diffFormat, "RegulValvesPct", RegulValvesPct, line);
      
      line = inp.ReadLine();
      if (line != (PumpWithFMPcts ?? "")) 
        res.AppendFormat(diffFormat, "PumpWithFMPcts", PumpWithFMPcts, line);

      return res.ToString();
    }
  }
}
