/*
 * Reads the scale's serial number as a polled operation. Start, or a later Run, sends the
 * serial-number request once the scale is idle with no reply pending, and claims the scale by
 * setting Activity to RunningOperation. Each Run then checks the MsrmntState that
 * Scale.RunDeviceBefore sets from the reply. It returns Busy until that state turns Valid, giving
 * ScaleDone with Scale.SerialNumber copied into the serialNumber field, or Failed, giving Error.
 * Stop must follow to hand the scale back as Idle.
 */
using System.Reflection;
using log4net;

namespace MELSAVIA.Rig.Scales.MettlerToledo
{
   public class GetSerNumOp : IOperation
   {
      private static readonly ILog log =
         LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

      private Scale scale = null;

      private string serialNumber;

      private bool activityStarted = false;
      // -----------------------------------------------------------------------
      public override string ToString()
      {
         return string.Format("GetSerNumOp(.,.)");
      }

      // ........................................................................
      public GetSerNumOp(Scale scale, ref string serialNumber)
      {
         if (scale == null)
         {
            throw new System.ArgumentNullException("balanceDev");
         }

         this.scale = scale;
         this.serialNumber = serialNumber;

         log.Debug(ToString());
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Start()
      {
         // Sends only when no operation holds the scale and no reply is pending, since Scale
         // refuses commands while Busy; otherwise Run retries the send on a later call.
         if (scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy)
         {
            scale.SendGetSerialNumberCmd();   // pend cmds are deleted, so the new one will always be performed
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
         if (!activityStarted && scale.Activity == Activity.Idle && scale.MsrmntState != MsrmntState.Busy)
         {
            scale.SendGetSerialNumberCmd();   // pend cmds are deleted, so the new one will always be performed
            activityStarted = true;
            scale.Activity = Activity.RunningOperation;
            return Event.Busy;
         }
         else
            if (!activityStarted && scale.Activity == Activity.RunningOperation)
            {
               // Another operation still holds the scale, so its MsrmntState says nothing about
               // this request.
               return Event.Busy;
            }
            else
            if (scale.MsrmntState == MsrmntState.Valid)
            {
               // The number was parsed by Scale from the I4 reply; in simulation nothing is sent
               // and the previous SerialNumber is copied.
               serialNumber = scale.SerialNumber;

               return Event.ScaleDone;
            }
            else
               if (scale.MsrmntState == MsrmntState.Failed)
               {
                  return Event.Error;
               }
            else
            {
               return Event.Busy;
            }
      }


      // . . . . . . . . . . . . . . . . . . = = = = = - - - - - . . . . . . . . .
      public void Stop()
      {
         // A pending reply is marked Failed so the Busy guard in Scale does not refuse the next
         // command; Idle frees the scale for other operations and for background readings.
         if (scale.MsrmntState == MsrmntState.Busy)
         {
            scale.MsrmntState = MsrmntState.Failed;
         }

         scale.Activity = Activity.Idle;
      }
   }
}
