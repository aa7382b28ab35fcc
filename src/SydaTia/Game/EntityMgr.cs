/*
 * Keeps one shared registry of entities: registering stamps each entity with a rising ID,
 * unregistering removes and disposes it, and Tick passes the frame delta to the entities in
 * registration order.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class EntityMgr : TSingleton<EntityMgr>
    {
        private int _nCounter = 0;

        List<EntityBase> _entities = new List<EntityBase>();
        public void RegisterEntity(EntityBase entity)
        {
            // IDs start at 0 and are never reused; registering the same entity twice adds it twice
            // with a new ID.
            entity.EntityID = _nCounter++;

            _entities.Add(entity);
        }

        public void UnRegisterEntity(EntityBase entity)
        {
            _entities.Remove(entity);

            entity.Dispose();
        }

        public void Tick(float fDeltaTime)
        {
            // Count is read on every pass, so an entity registered during Tick is ticked in the
            // same pass.
            for (int i = 0; i < _entities.Count; ++i)
            {
                _entities[i].Tick(fDeltaTime);
            }
        }
    }
}
