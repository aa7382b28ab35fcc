/*
 * Component that holds a resource loader and a model object; TrsModel returns null instead of
 * failing when no model is set.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class EntityModel : BaseComponent
	{

		protected ResLoader m_Loader;

		protected GameObject m_ObjModel;

		public EntityModel(ResLoader loader)
		{
			m_Loader = loader;
		}

		public Transform TrsModel
		{
			get
			{
				return m_ObjModel == null ? null : m_ObjModel.transform;
			}
		}

		public GameObject ObjModel
		{
			get { return m_ObjModel; }
		}


		/// <summary>
		/// Only drops the references; the model GameObject itself is not destroyed here.
		/// </summary>
		public override void OnDestory()
		{
			m_Loader = null;
			m_ObjModel = null;
		}
	}
}
