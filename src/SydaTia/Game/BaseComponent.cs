/*
 * Base for entity components: InitComponent stores the owning entity in m_Owner for subclasses,
 * and every lifecycle hook is an empty virtual for subclasses to override.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class BaseComponent
	{
		protected EntityBase m_Owner;

		public BaseComponent()
		{

		}

		public virtual void InitComponent(EntityBase owner)
		{
			m_Owner = owner;
		}

    	public virtual void Start()
		{
	       
		}

		public virtual void Tick(float deltaTime)
		{
			
		}

		public virtual void OnDestory()
		{
		}

		public virtual void OnDrawGizmos()
		{
			
		}

	}
}
