/*
 * Unity component that holds one Transform reference and a list of Transforms, with empty virtual
 * methods that subclasses may override.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class sc_game : MonoBehaviour
{
    public Transform unit_ob = null;

    public List<Transform> unit = null;

    /// <summary>
    /// The constructor runs after the null field initializer, so unit starts as an empty list
    /// rather than null.
    /// </summary>
    public sc_game()
    {
        unit = new List<Transform>();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void CreateUnit()
    {
    }

    public virtual void Main()
    {
    }
}
