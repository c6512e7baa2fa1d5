using UnityEngine;

//Interface script for implementing generic Start() and Update() methods
public interface IDamageable
{
    /// <summary>
    /// Default interface implementations; implementers need not define these.
    /// </summary>
    public void Start()
    {
    }

    public void Update()
    {

    }
}
