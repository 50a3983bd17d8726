/*
 * Gives objects integer ids and records each one as a HeapObject keyed by its id string. Repeated
 * objects, matched by Equals, get the same id.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CyraTec.PyDesk.Data;

namespace CyraTec.PyDesk.Debugger
{
    class Encoder
    {
        Dictionary<object, int> heapDict;
        
        Dictionary<string, HeapObject> heap;
        public int id;

        public Encoder()
        {
            heapDict = new Dictionary<object,int>();
            heap = new Dictionary<string,HeapObject>();
            id = 0;
        }

        public int Encode(object data, PyObjectType type)
        {
            // After Reset, a known object keeps its old id and is added back to heap. After
            // Destroy, it counts as new and gets the next id, since id is never reset and starts
            // from 1. Null data throws from ContainsKey.
            if (heapDict.ContainsKey(data))
            {
                int existingId = heapDict[data];
                if (!heap.ContainsKey(existingId.ToString()))
                {
                    heap.Add(existingId.ToString(), new HeapObject { Type = type, ID = existingId, Value = data });
                }
                return existingId;
            }
            id++;
            heap.Add(id.ToString(), new HeapObject { Type = type, ID = id, Value = data });
            heapDict.Add(data, id);
            return id;
        }

        public Dictionary<string, HeapObject> GetHeap()
        {
            return new Dictionary<string, HeapObject>(heap);
        }

        public void Destroy()
        {
            heapDict.Clear();
        }

        public void Reset()
        {
            heap.Clear();
        }

    }
}
