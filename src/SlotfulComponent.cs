/*
 * Base component for a graph of linked components: subclasses declare typed input and output slots
 * with editor offsets and push data from an output slot to every connected target's handleInput.
 * The base returns no slots and a null triggerHandler, so firing does nothing until a subclass
 * supplies a handler. Editor hooks default to doing nothing.
 */
using UnityEngine;

using System;

public class SlotfulComponent:MonoBehaviour
{

    public enum SlotType
    {
        Trigger,
        Transform,
        RigidBody,
        Float
    }

    public struct SlotInfo
    {
        public SlotInfo(int type, Vector2 offset, string name)
        {
            this.type = type;
            this.offset = offset;
            this.name = name;
        }

        public SlotInfo(SlotType type, Vector2 offset, string name)
            : this((int)type, offset, name)
        {
        }

        /// <summary>
        /// Type maps to and from the int field, which holds the SlotType value.
        /// </summary>
        public SlotType Type
        {
            get
            { return (SlotType)type; }
            set
            { type = (int)value; }
        }

        public int type;
        public Vector2 offset;
        public string name;
    }

    /// <summary>
    /// A new empty array is returned on each access.
    /// </summary>
    public virtual SlotInfo[] InputSlots
    { get { return new SlotInfo[] { }; } }

    public virtual SlotInfo[] OutputSlots
    { get { return new SlotInfo[] { }; } }

    protected void fireTrigger(int slotIndex, object data)
    {
        if (triggerHandler != null && triggerHandler.connections != null)
        {
            var outputHandler = triggerHandler.connections;
            // An output slot past the array's end or without a list is skipped without error.
            if (outputHandler.Length > slotIndex && outputHandler[slotIndex] != null)
            {
                var connectionList = outputHandler[slotIndex];
                if (connectionList.connections != null)
                {
                    for (int i = 0; i < connectionList.connections.Length; i++)
                    {
                        var con = connectionList.connections[i];
                        // Each target gets the data on its own inputPort; outputPort is not read
                        // here, since the list's position in the array already stands for the
                        // output slot.
                        con.target.handleInput(con.inputPort, data);
                    }
                }
            }

        }
    }

    [Serializable]
    public class Connection
    {
        public SlotfulComponent target;

        public int inputPort;

        public int outputPort;

        /// <summary>
        /// Equal only when target, inputPort and outputPort all match.
        /// </summary>
        public bool equals(Connection con)
        {
            return target == con.target && inputPort == con.inputPort && outputPort == con.outputPort;

        }
    }

    [Serializable]
    public class ConnectionList
    {
        public Connection[] connections;
    }
    [Serializable]
    public class TriggerHandler
    {
        public ConnectionList[] connections;
        public void fireTrigger(int portIndex, object data)
        {
            ConnectionList connections = getConnections(portIndex);
            if (connections != null)
                fireConnections(connections, data);
        }

        public ConnectionList getConnections(int portIndex)
        {
            // A port index at or beyond the reported length gives null, which fireTrigger treats
            // as nothing to fire.
            if (CommonCollections.getLength(connections) <= portIndex)
                return null;
            return connections[portIndex];
        }

        public void fireConnections(ConnectionList connections, object data)
        {
            ConnectionList c = connections;
            for (int i = 0; i < c.connections.Length; i++)
            {
                Connection con = c.connections[i];
                con.target.handleInput(con.inputPort, data);
            }
        }
    }

    /// <summary>
    /// The base keeps no handler: the getter returns null and the setter discards the value.
    /// </summary>
    public virtual TriggerHandler triggerHandler {
        get { return null; }
        set { }
    }
public virtual void OnDrawGizmos()
	{
	
	}

    public virtual void OnDrawInputConnection()
    {
		
	}

    public virtual void editorIncomingConnection(SlotfulComponent slotful, int outputSlot, SlotInfo slot, int slotIndex)
    {
    }

    public virtual object triggerOutputForEditor(int slotIndex)
    {
    	return null;
    }

    public virtual void setEditorSpawnPos(Vector3 globalPos)
    {
    }

    public virtual Transform drawForEditor()
    {
    	return null;
    }

    public virtual void handleInput(int slotIndex, object data)
    {

    }
}
