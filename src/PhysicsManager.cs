/*
 * On a collision, this object's Rigidbody and SphereCollider are removed unless the other object's
 * name contains a fixed fragment and that object has a Rigidbody, which ends this object's physics
 * simulation.
 */
using UnityEngine;
using System;
using System.Linq;

public class PhysicsManager : MonoBehaviour {

    void OnCollisionEnter(Collision collision)
    {
        if (!(collision.gameObject.name.Contains("DTroyOjet_1234_XYZS_PSS1_")))
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<SphereCollider>());
            return;
        }

        if (collision.gameObject.GetComponent<Rigidbody>() == null)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<SphereCollider>());
        }
    }
}
