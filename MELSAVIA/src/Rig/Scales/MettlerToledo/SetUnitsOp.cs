/*
 * Changes the scale's units as a polled operation. Start, or a later Run, sends the unit command
 * once the scale is idle with no reply pending, and claims the scale by setting Activity to
 * RunningOperation. Run then returns None until the acknowledgement parsed by Scale sets
 * MsrmntState to Valid, giving ScaleDone, or an unrecognised reply sets Failed, giving Error. Stop
 * must follow to release the scale.
 */
using System.Reflection;
using Common;
using log4net;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class SetUnitsOp : IOperation
   {
      private static readonly ILog log =
         LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      private Scale scale = null;

      private Unit units;

      private bool activityStarted = false;
      // -----------------------------------------------------------------------
      public override string ToString()
      {
         return string.Format("SetUnitsOp({0})", units);
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public SetUnitsOp(Scale scale, Unit units)
      {
         if (scale == null)
         {
            throw new System.ArgumentNullException("balanceDev");
         }

         this.scale = scale;
         this.units = units;

         log.Debug(ToString());
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Start()
      {
         log.DebugFormat("{0} - SetUnitsOp - Start()", scale.Name);

         // The command is sent only once no reply is pending, so Run does not take an earlier
         // Valid for its acknowledgement.
         if (scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy)
         {
            scale.SendSetUnitsCmd(units);   // pend cmds are deleted, so the new one will always be performed
            activityStarted = true;
            scale.Activity = Activity.RunningOperation;
         }
         else
         {
            activityStarted = false;
         }
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public Event Run()
      {
         // Retries the send when Start found the scale held or a reply pending.
         if (!activityStarted && scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy)
         {
            scale.SendSetUnitsCmd(units);   // pend cmds are deleted, so the new one will always be performed
            activityStarted = true;
            scale.Activity = Activity.RunningOperation;
            return Event.None;
         }
         else if (!activityStarted && scale.Activity == Activity.RunningOperation)
         {
            // Another operation still holds the scale, so its MsrmntState is not this command's
            // reply.
            return Event.None;
         }
         else if (scale.MsrmntState == MsrmntState.Valid)
         {
            // In simulation nothing is sent and RunDeviceBefore reports Valid each cycle, so this
            // branch is reached on the next Run.
            return Event.ScaleDone;
         }
         else if (scale.MsrmntState == MsrmntState.Failed)
         {
            return Event.Error;
         }
         else
         {
            return Event.None;
         }
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Stop()
      {
         // A pending reply is marked Failed so the next command is not refused by the Busy guard
         // in Scale.
         if (scale.MsrmntState == MsrmntState.Busy)
         {
            scale.MsrmntState = MsrmntState.Failed;
         }

         scale.Activity = Activity.Idle;

         log.DebugFormat("{0} - SetUnitsOp - Stop()", scale.Name);
      }
   }
}
