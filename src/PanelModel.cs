/*
 * Holds the state of one panel in fields behind properties: a value of any type T, a speed, a
 * label, four flags (enabled, active, locked, selected) and an identifier fixed at construction.
 * Apart from the constructor's identifier call, no member calls another, so properties can be set
 * in any order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelModel<T> : CoroutineParams
{
    private string identifier;
    private bool enabled;
    private bool active;
    private bool locked;
    private bool selected;
    private string label;

    /// <summary>
    /// Stays default(T), such as null for reference types or 0 for numbers, until Value is set.
    /// </summary>
    private T currentValue;
    private float speed;

    public PanelModel()
    {
        // Each instance gets its identifier once, here; Identifier has no setter, so it never
        // changes afterwards.
        identifier = GenerateIdentifier();
    }

    private string GenerateIdentifier()
    {
        // Wraps a new GUID's default 36-character hyphenated form in braces, giving 38 characters.
        return "{" + Guid.NewGuid().ToString() + "}";
    }

    public T Value
    {
        get
        {
            return currentValue;
        }
        set
        {
            currentValue = value;
        }
    }

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
        }
    }

    public string Identifier
    {
        get
        {
            return identifier;
        }
    }

    public string Label
    {
        get
        {
            return label;
        }
        set
        {
            if (label != value)
            {
                label = value;
            }
        }
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            if (enabled != value)
            {
                enabled = value;
            }
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            if (locked != value)
            {
                locked = value;
            }
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }
        set
        {
            speed = value;
        }
    }

    public bool Active
    {
        get
        {
            return active;
        }
        set
        {
            if (active != value)
            {
                active = value;
            }
        }
    }
}
