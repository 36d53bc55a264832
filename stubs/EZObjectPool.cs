// Stand-in for the object-pool plug-in (EZObjectPools): a pool made with a function that builds one object, as its prefab would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        /// <summary>Builds one inactive object (the prefab's part).</summary>
        public Func<GameObject> template;
        readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Places and activates an inactive pooled object, making a new one when all are in use.</summary>
        public bool TryGetNextObject(Vector3 position, Quaternion rotation, out GameObject obj)
        {
            obj = objects.Find(o => !o.activeSelf);
            if (obj == null)
            {
                obj = template();
                obj.transform.parent = transform;
                objects.Add(obj);
            }
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            obj.SetActive(true);
            return true;
        }

        public bool TryGetNextObject(Vector3 position, Quaternion rotation) => TryGetNextObject(position, rotation, out GameObject _);
    }
}
