/*
 * Holds a fixed link between two node ids. The default distance is 20 and the route coupling is
 * None unless other values are given.
 */
namespace SchematicDrawing
{
    public class Edge
    {
        public readonly int NodeId1;
        public readonly int NodeId2;
        public readonly int DefaultDist;
        public readonly RouteCouple RouteCouple;

        public Edge(int nodeId1, int nodeId2, int defaultDist = 20, RouteCouple routeCouple = RouteCouple.None)
        {
            NodeId1 = nodeId1;
            NodeId2 = nodeId2;
            DefaultDist = defaultDist;
            RouteCouple = routeCouple;
        }
    }
}
