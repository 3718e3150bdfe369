/*
 * Adds a callback signature to the form class that carries an integer index, an end flag and a
 * text string.
 */
using System.Windows.Forms;
using MELSAVIA.Rig.GenericDevices;


namespace MELSAVIA.Rig.DataEntry.StandartCameraPurchaseOrder
{
     public partial class TestStartEndForm : Form, IHasCompleted  
     {
          public delegate void OcrTextObtainedDelegate(int ix, bool isEnd, string text);
     }
}
