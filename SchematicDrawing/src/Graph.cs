/*
 * Models a schematic as a directed weighted graph and finds shortest distances from a start node
 * with Dijkstra's algorithm. GNode wraps a drawing item and holds its current distance and heap
 * position. GEdge joins two nodes with a weight that a route bit can switch between a default and
 * int.MaxValue, which marks the edge as blocked. Graph keeps the start node first in its list,
 * then the secondary start nodes, hands that list to a MinHeap, and relaxes edges node by node.
 * Route bits should be applied with UpdateFromRoute before RunDijkstraAlgo, because the run reads
 * each edge's current Dist.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SchematicDrawing
{
    public class GEdge
    {
        public readonly GNode StartNode;
        public readonly GNode EndNode;
        public readonly int DefaultDist;
        public readonly RouteCouple RouteCouple;
        public int Dist;

        public GEdge(GNode startNode, GNode endNode, int defaultDist, RouteCouple routeCouple)
        {
            StartNode = startNode;
            EndNode = endNode;
            DefaultDist = defaultDist;
            RouteCouple = routeCouple;
            // OpenWhen1 edges start blocked, while None and ClosedWhen1 edges start open, until
            // UpdateFromRoute is called.
            Dist = (routeCouple == RouteCouple.None || routeCouple == RouteCouple.ClosedWhen1) ? DefaultDist : int.MaxValue;
        }
        /// <summary>
        /// Edges with RouteCouple.None ignore the bit and keep their distance.
        /// </summary>
        public void UpdateFromRoute(bool routeBit)
        {
            switch (RouteCouple)
            {
                case RouteCouple.OpenWhen1: Dist = routeBit ? DefaultDist : int.MaxValue; break;
                case RouteCouple.ClosedWhen1: Dist = routeBit ? int.MaxValue : DefaultDist; break;
            }
        }
        public override string ToString()
        {
            return string.Format("{0}/{1}-{2}/{3} dist={4}", StartNode.Item.Name, StartNode.NodeId, EndNode.Item.Name, EndNode.NodeId, Dist);
        }
    }

    public class GNode
    {
        public IDrawingItem Item;
        public int NodeId;

        public readonly IList<GEdge> Edges;

        /// <summary>
        /// int.MaxValue means not yet reached.
        /// </summary>
        public int Dist;
        /// <summary>
        /// Position in the MinHeap, used by SiftUp when this node's distance drops.
        /// </summary>
        public int HeapIx;

        public GNode(IDrawingItem item, int nodeId)
        {
            Item = item;
            NodeId = nodeId;
            Edges = new List<GEdge>();
            Dist = int.MaxValue;
        }
        public void AddEdge(GEdge edge)
        {
            Edges.Add(edge);
        }
        /// <summary>
        /// Returns the node itself, so a caller can reset it and use it in one expression.
        /// </summary>
        public GNode Reset(int heapIx, int dist = int.MaxValue)
        {
            HeapIx = heapIx;
            Dist = dist;

            return this;
        }
        public override string ToString()
        {
            return string.Format("{0}/{1} dist={2}", Item.Name, NodeId, Dist);
        }
    }
    public class Graph
    {
        private IList<GNode> nodes;
        private GNode startNode;
        private int secondaryStartNodesCount;
        private MinHeap minHeap;
        private GNode currentNode;

        public bool Completed;

        public Graph()
        {
            nodes = new List<GNode>();
            startNode = null;
            secondaryStartNodesCount = 0;
            minHeap = new MinHeap();
            Completed = false;
        }
        public void Clear()
        {
            nodes.Clear();
            startNode = null;
            secondaryStartNodesCount = 0;
            Completed = false;
        }
        public void AddNode(GNode node, bool isStartNode = false, bool isSecondaryStartNode = false)
        {
            // Only the first node flagged as start becomes the start node; a later one falls
            // through and is counted as a secondary start.
            if (isStartNode && startNode == null)
            {
                startNode = node;
                nodes.Insert(0, node);
            }
            else if (isStartNode | isSecondaryStartNode)
            {
                secondaryStartNodesCount++;
                // Secondaries go right after the start node, or to the front if there is no start
                // node yet; a start node added later is inserted before them, so the order stays
                // start, then secondaries.
                nodes.Insert(startNode == null ? 0 : 1, node);
            }
            else
            {
                nodes.Add(node);
            }
        }
        public GEdge AddEdge(GNode node1, GNode node2, int defaultDist, RouteCouple routeCouple = RouteCouple.None)
        {
            // Edges are directed: only node1 records the edge, so a two-way link needs two calls.
            GEdge edge = new GEdge(node1, node2, defaultDist, routeCouple);
            node1.AddEdge(edge);
            return edge;
        }
        public void RunDijkstraAlgo()
        {
            // With no start node nothing runs, and node distances keep their previous values.
            if (nodes == null || startNode == null) return;

            minHeap.ResetAndBuild(nodes, secondaryStartNodesCount);

            currentNode = minHeap.ExtractMinNode();

            do
            {
                foreach (var edge in currentNode.Edges)
                {
                    // A blocked edge is skipped this way because adding int.MaxValue to a positive
                    // distance would overflow to a negative value that would look shortest.
                    var dist = edge.Dist == int.MaxValue ?
                        int.MaxValue : currentNode.Dist + edge.Dist;
                    // Example: a current node at 5 with an edge weight of 3 gives 8, which
                    // replaces an end distance of 12 but not one of 7.
                    if (dist < edge.EndNode.Dist)
                    {
                        edge.EndNode.Dist = dist;
                        // A lowered key may now be smaller than its parent, so the heap is
                        // repaired from the node's stored index.
                        minHeap.SiftUp(edge.EndNode.HeapIx);
                    }
                }

                // The loop ends when the heap is empty or the smallest remaining distance is
                // int.MaxValue, since every node still left is then unreachable.
                currentNode = minHeap.ExtractMinNode();
            }
            while (currentNode != null && currentNode.Dist < int.MaxValue);
        }
    }

    /// <summary>
    /// Pairs a drawing item and one of its elements with the rectangle it covers.
    /// </summary>
    public class ItemElementRect
    {
        public IDrawingItem Item;
        public Element Element;
        public Rectangle Rect;

        public ItemElementRect(IDrawingItem item, Element element, Rectangle rect)
        {
            Item = item;
            Element = element;
            Rect = rect;
        }
    }
}
