using System;
using Codify;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// Wraps the health icon prefab: a grid plus one health point sub-view.
	/// </summary>
	public class HealthIconView : ICodifiedGameObject, ICodifiedPrefab
	{
		private CodeAccess mCodeAccess;
		private HealthPointView mHealthPoint;

		/// <summary>
		/// Creates an instance for the 'HealthIconView'.
		/// </summary>
		/// <param name="instance">The instance.</param>
		public HealthIconView(GameObject instance)
		{
			// The CodeAccess must sit on the root of the instance.
			mCodeAccess = instance.GetComponent<CodeAccess>();
			// Only the "HealthPoint" sub-access inside the prefab is wrapped, and it is built once
			// here. Extra points added to the grid later are not wrapped by this view.
			mHealthPoint = new HealthPointView(mCodeAccess.GetSubAccess("HealthPoint").gameObject);
		}

		/// <summary>
		/// Creates an instance of the 'HealthIconView'.
		/// </summary>
		public HealthIconView() : this(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Combat/HealthIcon"))) {}

		/// <summary>
		/// Gets the game object.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject gameObject
		{
			get
			{
				return mCodeAccess.gameObject;
			}
		}

		/// <summary>
		/// Gets the GridLayoutGroup.
		/// </summary>
		/// <value>The GridLayoutGroup.</value>
		public GridLayoutGroup HealthGrid
		{
			get
			{
				return mCodeAccess.GetComponent<GridLayoutGroup>("HealthGrid");
			}
		}

		/// <summary>
		/// Gets the HealthPointView.
		/// </summary>
		/// <value>The HealthPointView.</value>
		public HealthPointView HealthPoint
		{
			get
			{
				return mHealthPoint;
			}
		}

		/// <summary>
		/// View over the "HealthPoint" sub-object. It exposes only its game object.
		/// </summary>
		public class HealthPointView : ICodifiedGameObject
		{
			private CodeAccess mCodeAccess;

			/// <summary>
			/// Creates an instance for the 'HealthPointView'.
			/// </summary>
			/// <param name="instance">The instance.</param>
			public HealthPointView(GameObject instance)
			{
				mCodeAccess = instance.GetComponent<CodeAccess>();
			}

			/// <summary>
			/// Gets the game object.
			/// </summary>
			/// <value>The game object.</value>
			public GameObject gameObject
			{
				get
				{
					return mCodeAccess.gameObject;
				}
			}

		}
	}

}
