/*
 * Base class for button scripts. B_Button does nothing unless a subclass overrides it.
 */
using UnityEngine;

public abstract class Iui : MonoBehaviour
{
    public virtual void B_Button()
    {
    }
}
