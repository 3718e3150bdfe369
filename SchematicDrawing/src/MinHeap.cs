using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace SchematicDrawing
{
    /// <summary>
    /// Binary min-heap of GNodes keyed on Dist; each node keeps its HeapIx so SiftUp can be called
    /// after its distance drops.
    /// </summary>
    public class MinHeap
    {
        private GNode[] heap;   //min heap array with GNodes
        int heapSize;
        public MinHeap()
        {
            heap = null;
            heapSize = 0;
        }

        /// <summary>
        /// Method resets the heap if the dimension of the heap changes or if the same dimension leave it as it is. 
        /// The first node gets distance 0, the secondary start nodes get distance 10000,
        /// all other nodes get distance int.MaxValue.
        /// </summary> 
        public void ResetAndBuild(IList<GNode> nodes, int secondaryStartNodesCount)
        {
            if (nodes == null || nodes.Count == 0) { return; }
            // The array is reused when the node count is unchanged; every slot is overwritten
            // below.
            if (heapSize != nodes.Count)   //if the number of nodes changes then reset the heap
            {
                heapSize = nodes.Count;
                heap = new GNode[nodes.Count];
            }

            // Distances never decrease with the index (0, then 10000, then int.MaxValue), so the
            // array is already a valid heap and needs no heapify pass.
            heap[0] = nodes[0].Reset(0, 0);

            // secondaryStartNodesCount must be below nodes.Count, otherwise the index runs past
            // the list.
            for (int heapIx = 1; heapIx <= secondaryStartNodesCount; heapIx++)
            {
                heap[heapIx] = nodes[heapIx].Reset(heapIx, Const.SecondaryStart);
            }
            for (int heapIx = secondaryStartNodesCount + 1; heapIx < nodes.Count; heapIx++)
            {
                heap[heapIx] = nodes[heapIx].Reset(heapIx, int.MaxValue);
            }
        }

        public GNode ExtractMinNode()
        {
            if (heapSize <= 0) return null;  //heap is empty: every node has been extracted
            GNode foundMinNode = heap[0];
            // The minimum is parked in the slot freed at the end, so after all extractions the
            // array holds the nodes in extraction order.
            if (--heapSize > 0) //min node is at index 0
            {
                heap[0] = heap[heapSize];  //the bottom added first to the head and then started to swap
                heap[0].HeapIx = 0;
                heap[heapSize] = foundMinNode;
                SiftDown(0);
            }
            return foundMinNode;
        }

        /// <summary>
        /// Call only after the node's Dist has been lowered; the parent of index 5 is 2.
        /// </summary>
        public void SiftUp(int heapIx)
        {
            if (heapIx == 0) return;
            int parentIx = (heapIx - 1) / 2;
            if (heap[heapIx].Dist < heap[parentIx].Dist)
            {
                SwapNodes(heapIx, parentIx);
                SiftUp(parentIx);
            }
        }

        /// <summary>
        /// Moves the node at the given index down while one of its children has a smaller distance.
        /// </summary>
        private void SiftDown(int heapIx)
        {
            // Children of index i sit at 2i+1 and 2i+2, e.g. 1 has children 3 and 4.
            int childIx = 2 * heapIx + 1;   //left child
            if (childIx < heapSize)
            {
                int minChildIx = heapIx;
                if (heap[childIx].Dist < heap[minChildIx].Dist)
                {
                    minChildIx = childIx;
                }
                int childIxR = 2 * heapIx + 2;   //right child
                if (childIxR < heapSize && heap[childIxR].Dist < heap[minChildIx].Dist)
                {
                    minChildIx = childIxR;
                }
                if (minChildIx != heapIx)
                {
                    SwapNodes(heapIx, minChildIx);
                    SiftDown(minChildIx);
                }
            }
        }

        /// <summary>
        /// Both HeapIx fields are updated so each node always knows its own slot.
        /// </summary>
        private void SwapNodes(int ix1, int ix2)
        {
            GNode pom = heap[ix1];

            heap[ix1] = heap[ix2];
            heap[ix1].HeapIx = ix1;

            heap[ix2] = pom;
            heap[ix2].HeapIx = ix2;
        }
    }
}
