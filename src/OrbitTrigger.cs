/*
 * Forwards each trigger entry to the OrbitController, passing its cached GameObject for tag
 * checks.
 */
using UnityEngine;

public class OrbitTrigger : MonoBehaviour
{
   public OrbitController orbitTriggerController;
   private GameObject GOCache;

   private void Awake()
   {
       GOCache = gameObject;
   }

   private void OnTriggerEnter(Collider collision)
   {
       orbitTriggerController.Trigger(GOCache);
   }
   
}
