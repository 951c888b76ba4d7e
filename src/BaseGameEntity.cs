/*
 * Abstract base for game entities that holds an ID, a type number, a tag flag, a 2D position, a
 * scale and a bounding radius. IDs come from one static counter shared by every subclass. The ID
 * setter accepts only values at or above that counter and moves the counter one past the accepted
 * value, so IDs rise until ResetNextValidID sets the counter back to zero. Subclasses must supply
 * Render. Update, Write, Read and HandleMessage default to doing nothing or returning false.
 */
using UnityEngine;
using Garmerio;

public abstract class BaseGameEntity {

    private int m_ID;
    private static int m_iNextValidID = 0;
    private int m_iType;
    private bool m_bTag;

    protected Vector2 m_vPosition;
    protected Vector2 m_vScale;
    protected float m_dBoundingRadius;

    public int ID {
        get {
            return m_ID;
        }
        set {
            // An ID below the counter is refused with a warning and m_ID keeps its old value,
            // which is 0 when this runs from the constructor. With the counter at 5, setting 7
            // stores 7 and makes the counter 8, while setting 3 only logs.
            if (value >= m_iNextValidID)
            {
                m_ID = value;
                m_iNextValidID = m_ID + 1;
            }
            else
            {
                Debug.LogWarning("< BaseGameEntity::SetID >: invalid ID: " + value);
            }
        }
    }

    public int entityType {
        get {
            return m_iType;
        }
        set {
            m_iType = value;    
        }
    }

    public Vector2 position {
        get {
            return m_vPosition;
        }
        set {
            m_vPosition = value;
        }
    }

    public Vector2 scale {
        get {
            return m_vScale;
        }
    }

    public float boundingRadius {
        get {
            return m_dBoundingRadius;
        }
        set {
            m_dBoundingRadius = value;
        }
    }

    //CONSTRUCTOR
    protected BaseGameEntity(int id)
    {
        m_dBoundingRadius = 0;
        m_vScale = new Vector2(1,1);
        m_iType = -1;
        m_bTag = false;
        ID = id;
    }

    // update the entity's state
    public virtual void Update(){}
    
    //entities should be able to read/write their data to a stream
    public virtual void Write(){}
    public virtual void Read(){}

    public abstract void Render();

    public static int GetNextValidID()
    {
        return m_iNextValidID;
    }

    public static void ResetNextValidID()
    {
        m_iNextValidID = 0;
    }

    public bool IsTagged()
    {
        return m_bTag;
    }

    public void Tag()
    {
        m_bTag = true;
    }

    public void UnTag()
    {
        m_bTag = false;
    }

    public void SetScale(Vector2 val)
    {
        // The radius is multiplied by the ratio of the new scale's largest component to the old
        // one's, so this must run before m_vScale is overwritten. For example, radius 2 and scale
        // (1,1) changed to (3,2) gives 2 * 3 / 1 = 6.
        m_dBoundingRadius *= Mathf.Max(val.x, val.y) / Mathf.Max(m_vScale.x, m_vScale.y);
        m_vScale = val;
    }

    public void SetScale(float val)
    {
        // This is the uniform version of the rule above: radius 2 at scale (1,1), set to 0.5,
        // becomes 1.
        m_dBoundingRadius *= val / Mathf.Max(m_vScale.x, m_vScale.y);
        m_vScale = new Vector2(val,val);
    }

    //handle messages
    public virtual bool HandleMessage(Telegram msg)
    {
        return false;
    }

}
