/*
 * Debug panel that, when shown, lists command types by reflection. It finds each class that
 * derives directly from Core.CmdBase, builds one instance of each from placeholder constructor
 * arguments, and logs the class name, the parameters and the value of its public cmd field. The
 * panel keeps its data in a UITableTestViewData that is created on first read.
 */
using Hall;
using QFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

namespace Chess
{
    public class UITableTestView : UIPanel
    {
        public new const string Name = "UITableTestView";
        private UITableTestViewData mPrivateData = null;
        protected override void ClearUIComponents()
        {
            // Setting null only drops the cached object; the next read of mData builds a new empty
            // one.
            mData = null;
        }

        public UITableTestViewData Data
        {
            get
            {
                return mData;
            }
        }
        /// <summary>
        /// A read creates an empty data object if none is cached, so Data never returns null. A
        /// write points both mPrivateData and the base panel's mUIData at the same object.
        /// </summary>
        private  UITableTestViewData mData
        {
            get
            {
                return mPrivateData ?? (mPrivateData = new UITableTestViewData());
            }
            set
            {
                mUIData = value;
                mPrivateData = value;
            }
        }

        protected override void ProcessMsg(int eventId, QFramework.QMsg msg)
        {
        }
        protected override void OnInit(IUIData uiData = null)
        {
            // A null or differently typed uiData falls back to a new empty data object.
            mData = uiData as UITableTestViewData ?? new UITableTestViewData();
		}

		protected override void OnOpen(IUIData uiData = null)
        {
        }

        protected override void OnShow()
		{
            // Replaces the login model's SDK info with a new response object before the reflection
            // scan runs.
            LoginModel.Instance.currentSDKInfo = new SDKLoginResponse() { authorCode = "" };
			ShowAllCmd();
		}
        protected override void OnHide()
        {
        }
        protected override void OnClose()
        {
        }




        /// <summary>
        /// Checks only the name of each type's direct base type, and only in the base type's own
        /// assembly. Grandchild classes are not returned, and a class whose base has the same
        /// simple name but a different namespace would be returned.
        /// </summary>
        private List<Type> GetAllSubClass(Type baseType)
        {
            List<Type> classes = new List<Type>();
            foreach (Type type in baseType.Assembly.GetTypes())
            {
                if (type.BaseType != null && type.BaseType.Name == baseType.Name)
                {
                    classes.Add(type);
                }
            }
            return classes;
        }

        private void ShowAllCmd()
        {
			Type[] allCmdTypes = GetAllSubClass(typeof(Core.CmdBase)).ToArray();
			GetAllSubClass(typeof(Core.MsgResultBase));

			for (int i=0;i< allCmdTypes.Length;i++)
			{
				var type = allCmdTypes[i];
				Core.DLog.Log(type.Name);

				// GetConstructors returns the public instance constructors. The break below means
				// only the first one is used, and a type with none is logged but never created.
				var constructors = type.GetConstructors();
				for (int j = 0; j < constructors.Length; j++)
				{
					var c0 = constructors[j];
					System.Reflection.ParameterInfo[] param = c0.GetParameters();
					object[] datas = new object[param.Length];
					for (int r = 0; r < param.Length; r++)
					{
						var info = param[r];
						Core.DLog.Log(info.Name, info.ParameterType.Name, info.ParameterType.IsValueType);

						// Placeholder arguments: value types get their default from
						// Activator.CreateInstance, strings get an empty string, and other
						// reference types need a public parameterless constructor or
						// CreateInstance throws.
						if (info.ParameterType.IsValueType)
						{
							if (info.ParameterType == typeof(String))
							{
								datas[r] = string.Empty;
							}
							else
							{
								datas[r] = Activator.CreateInstance(info.ParameterType);
							}
						}
						else
						{
							if (info.ParameterType == typeof(String))
							{
								datas[r] = string.Empty;
							}
							else
							{
								datas[r] = Activator.CreateInstance(info.ParameterType);
							}
						}

					}
					var obj = Activator.CreateInstance(type, datas);
					// Each type must have a public instance field named cmd; otherwise GetField
					// returns null and GetValue throws.
					var cmd = type.GetField("cmd", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(obj);
					Core.DLog.Log("Get Cmd", cmd);
					break;
				}
			}
		}
	}

}
