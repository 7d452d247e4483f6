[System.Serializable]
public class sc_game : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Template Transform used for spawning; null until assigned.
    /// </summary>
    public UnityEngine.Transform unit_ob = null;

    public System.Collections.Generic.List<UnityEngine.Transform> unit = null;

    public sc_game()
    {
        // Created in the constructor so the list is never null, even before Unity serialization or
        // Start runs.
        unit = new System.Collections.Generic.List<UnityEngine.Transform>();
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
