/*
 * Represents a connection from a node of one drawing item to a node of another. A pipe is built
 * either directly or by parsing a four-field "~" string against an id-to-item map, and ToString
 * writes that same format back. GetCoordinates turns each item's position and its rotated, flipped
 * node offset into pixel endpoints and marks them valid. CalculateIntersectionWith uses those
 * endpoints to test whether two pipes cross and records where the crossing lies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SchematicDrawing
{
    public class Pipe
    {
        public IDrawingItem StartItem;    //item the pipe starts from
        public int StartNodeId;
        public IDrawingItem EndItem;      //item the pipe leads to
        public int EndNodeId;
        public Sz Sz;
        //for intersection calculation
        public bool CoordinatesAreValid;
        /// <summary>
        /// Pixel endpoints of the pipe, filled only by GetCoordinates.
        /// </summary>
        public int x1, y1;
        public int x2, y2;
        public bool HasIntersection;
        public float P;     //Involved in a intersection 
        public Pipe(IDrawingItem startItem, int startNodeId, IDrawingItem endItem, int endNodeId, Sz sz)
        {
            StartItem = startItem;
            StartNodeId = startNodeId;
            EndItem = endItem;
            EndNodeId = endNodeId;
            Sz = sz;

            CoordinatesAreValid = false;
            HasIntersection = false;
        }

        /// <summary>
        /// If parsing fails, both items stay null and both node ids are 0, so ToString then returns
        /// an empty string.
        /// </summary>
        public Pipe(string pipeStr, Sz sz, Dictionary<int, IDrawingItem> id2Item)
        {
            String2Items(pipeStr, id2Item, out StartItem, out StartNodeId, out EndItem, out EndNodeId);
            Sz = sz;

            CoordinatesAreValid = false;
            HasIntersection = false;
        }

        /// <summary>
        /// Returns the pipe connection string 
        /// </summary> 
        public override string ToString()
        {
            return StartItem == null || EndItem == null ? string.Empty : $"{StartItem.Id}~{StartNodeId}~{EndItem.Id}~{EndNodeId}";
        }

        public bool GetCoordinates()
        {
            DrawingShape startDrShape = DrawingShape.GetDrawingShape(StartItem);
            DrawingShape endDrShape = DrawingShape.GetDrawingShape(EndItem);

            // When an item or its shape is missing, the endpoints and CoordinatesAreValid are left
            // untouched.
            if ((StartItem != null) && (EndItem != null) && (startDrShape != null) && (endDrShape != null))
            {
                //get node from shape
                Node startNode = startDrShape.GetRotatedFlippedNode(StartItem, StartNodeId);
                Node endNode = endDrShape.GetRotatedFlippedNode(EndItem, EndNodeId);
                
                // Node offsets are in grid cells, so they are scaled by Const.GridSize and added
                // to the item's pixel position.
                x1 = StartItem.X + startNode.X * Const.GridSize;
                y1 = StartItem.Y + startNode.Y * Const.GridSize;
                x2 = EndItem.X + endNode.X * Const.GridSize;
                y2 = EndItem.Y + endNode.Y * Const.GridSize;
                CoordinatesAreValid = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expects exactly four fields: start item id, start node index, end item id, end node
        /// index, as in "7~1~12~0". Each node index must be a valid index into its shape's Nodes
        /// array.
        /// </summary>
        public static bool String2Items(string pipeStr, Dictionary<int, IDrawingItem> id2Item, out IDrawingItem startItem, out int startNid, out IDrawingItem endItem, out int endNid)
        {
            startItem = null;
            endItem = null;
            string[] pipeStrItems = pipeStr.Split('~');
            int startItemId = 0;
            if ((pipeStrItems.Length == 4) && int.TryParse(pipeStrItems[0], out startItemId) && id2Item.TryGetValue(startItemId, out startItem))
            {
                DrawingShape startDrShape = DrawingShape.Shapes[DrawingShape.DrShIx(startItem.Shape, startItem.Sz)];
                int endItemId = 0;
                if ((startDrShape != null) && int.TryParse(pipeStrItems[1], out startNid) && (startNid >= 0) && (startNid < startDrShape.Nodes.Length) && int.TryParse(pipeStrItems[2], out endItemId) && id2Item.TryGetValue(endItemId, out endItem))
                {
                    DrawingShape endDrShape = DrawingShape.Shapes[DrawingShape.DrShIx(endItem.Shape, endItem.Sz)];
                    if ((endDrShape != null) && int.TryParse(pipeStrItems[3], out endNid) && (endNid >= 0) && (endNid < endDrShape.Nodes.Length))
                    {
                        return true;
                    }
                }
            }
            // Resets every output on any failed check so that a partly parsed string yields no
            // half-set result.
            startItem = null;
            endItem = null;
            startNid = 0;
            endNid = 0;
            return false;
        }

        public bool CalculateIntersectionWith(Pipe pipe2)
        {
            // Endpoints are computed lazily, once per pipe, before the line-intersection math.
            if (!CoordinatesAreValid) GetCoordinates();

            if (!pipe2.CoordinatesAreValid) pipe2.GetCoordinates();

            // This is the cross product of the two direction vectors. Zero means the pipes are
            // parallel or collinear, and that is reported as no intersection.
            int denom = (x2 - x1) * (pipe2.y2 - pipe2.y1) - (y2 - y1) * (pipe2.x2 - pipe2.x1);
            float numA = Convert.ToSingle((pipe2.x1 - x1) * (pipe2.y2 - pipe2.y1) - (pipe2.y1 - y1) * (pipe2.x2 - pipe2.x1));
            float numB = Convert.ToSingle((x2 - x1) * (pipe2.y1 - y1) - (y2 - y1) * (pipe2.x1 - x1));
            if (denom == 0)
            {
                return false;
            }
            else
            {
                float denomF = Convert.ToSingle(denom);
                // pA is the fraction along this pipe and pB the fraction along pipe2. For example,
                // (0,0)-(10,0) against (5,-5)-(5,5) gives denom 100, numA 50 and numB -50, so pA =
                // pB = 0.5.
                float pA = numA / denomF;
                float pB = -numB / denomF;

                // The 0.01 and 0.99 margins ignore crossings at or next to an endpoint, such as
                // two pipes meeting at a shared node.
                if ((pA > 0.01) && (pA < 0.99) && (pB > 0.01) && (pB < 0.99))
                {
                    // The flag is only set here and never cleared. P keeps the fraction along this
                    // pipe where the crossing lies.
                    HasIntersection = true;
                    P = pA;
                    return true;
                }
                else return false;
            }
        }
    }
}
