/*
 * Holds a serializable array of entries, each pairing a name string with an integer distance.
 * Param returns the stored array itself rather than a copy, so callers can edit entries in place.
 */
using System;
using UnityEngine;

public class ClassList : DataClassBase {

    [SerializeField]
    private InnerClass[] m_Param;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ClassList() {
	}


    /// <summary>
    ///  パラメーター
    /// </summary>
    public InnerClass[] Param {
        get {
            return this.m_Param;
        }
    }

    [Serializable]
    public class InnerClass {

        [SerializeField]
		private string m_ClassName = string.Empty;

		[SerializeField]
		private int m_Distance;

		/// <summary>
		/// クラス名
		/// </summary>
		public string ClassName {
			get {
                return m_ClassName;
			}
			set {
                m_ClassName = value;
			}
		}

        public int Distance
        {
            get
            {
                return m_Distance;
            }
            set
            {
                m_Distance = value;
            }
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InnerClass()
        {
			
		}
		
	}


}
