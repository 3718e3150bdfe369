/*
 * Tares the scale and hands back the tare value it reports. Start, or a later Run, sends the tare
 * command once the scale is idle with no reply pending, and claims the scale through Activity. Run
 * waits while the reply is Busy, then stores Mass as the tare on Valid or the capacity on
 * Overload, and resends the command on any other state. The done flag keeps the outcome: once it
 * is set, every later Run returns ScaleDone. Stop releases the scale and marks a pending reply
 * Failed.
 */
using System.Reflection;
using log4net;
using MELSAVIA.Rig.Generic;
using MELSAVIA.Rig.GenericDevices;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class TaringOp : IOperation
   {
      private static readonly ILog log =
         LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Set once a tare value has been stored; Start resets it.
      /// </summary>
      private bool done;

      private Scale scale = null;

      private Boxes.DoubleBox tara;

      private bool activityStarted = false;
      // -----------------------------------------------------------------------
      public override string ToString()
      {
         return string.Format("TaringOp(.,.)");
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public TaringOp(Scale scale, ref Boxes.DoubleBox tara)
      {
         if (scale == null)
         {
            throw new System.ArgumentNullException("balanceDev");
         }

         this.scale = scale;
         this.tara = tara;

         log.Debug(ToString());
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Start()
      {
         log.DebugFormat("{0} - TaringOp - tart()", scale.Name);

         done = false;

         if (scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy)
         {
            scale.SendTaraCmd();   // pend cmds are deleted, so the new one will always be performed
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
            scale.SendTaraCmd();   // pend cmds are deleted, so the new one will always be performed
            activityStarted = true;
            scale.Activity = Activity.RunningOperation;
            return Event.Busy;
         }

         // While another operation holds the scale, its readings are not this tare.
         if (!activityStarted && scale.Activity == Activity.RunningOperation)
         {
            return Event.Busy;
         }

         // After an overload has been reported once, later calls report ScaleDone.
         if (done)
         {
            return Event.ScaleDone;
         }

         if (scale.MsrmntState == MsrmntState.Busy)
         {
            return Event.Busy;
         }

         if (scale.MsrmntState == MsrmntState.Overload)
         {
            // Overload stores the capacity, the same value Scale puts into Mass for an overload
            // reply.
            tara.Val = scale.Capacity;
            done = true;

            return Event.ScaleOverload;
         }

         if (scale.MsrmntState == MsrmntState.Valid)
         {
            // Mass holds the value parsed from the TB or T S reply.
            tara.Val = scale.Mass;
            done = true;

            return Event.ScaleDone;
         }

         // A Failed reply leads to a new tare request on each call, repeating until a Valid or
         // Overload reply arrives.
         scale.SendTaraCmd();
         return Event.Busy;
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Stop()
      {
         if (scale.MsrmntState == MsrmntState.Busy)
         {
            // A pending reply is marked Failed so the next command is not refused.
            scale.MsrmntState = MsrmntState.Failed;
         }

         scale.Activity = Activity.Idle;

         log.DebugFormat("{0} - TaringOp - Stop()", scale.Name);
      }
   }
}
