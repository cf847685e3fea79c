/*
 * Builds a deep copy of an object through reflection. Value types are returned as they came in.
 * For reference types, a new instance of the same runtime type is created, any IList items are
 * appended, and then each public field and each public settable non-indexed property is copied.
 * Each copied value goes through Clone() when it implements ICloneable, and through a recursive
 * DeepCopy call otherwise.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace DDZ{
    public static class CardRecomDeepCopy
    {
        /// <summary>
        /// Called as an extension method on any object, and it also calls itself for nested members
        /// and list items, so the log line below runs once per visited value.
        /// </summary>
        public static object DeepCopy(this object obj)
        {
            Debug.Log("enter");
            if (obj == null)
                return null;
            object objCopy;

            //获得当前对象类型（父类）
            Type t = obj.GetType();
            // A boxed value type is handed back unchanged and its fields are not walked.
            if (t.IsValueType)
            {
                //值类型直接拷贝
                objCopy = obj;
            }
            else
            {
                //假定两个类型相同对象（比如List）类型一直，创建该类型的对象
                //这样后面可以直接用t去访问（比如下面的t.GetMember（））
                objCopy = Activator.CreateInstance(t);
                // List items are copied before the members loop, so any public field or property
                // copied later lands on a list that already holds the items.
                if (obj is System.Collections.IList)
                    foreach (object item in (System.Collections.IList)obj)
                        ((System.Collections.IList)objCopy).Add(item is ICloneable ? (item as ICloneable).Clone() : DeepCopy(item));
                //使用反射和递归
                foreach (MemberInfo mi in obj.GetType().GetMembers())
                {
                    if (mi.MemberType == MemberTypes.Field)
                    {
                        //创建一个对象FieldInfo替换MemberInfo，获取取得成员和类型。
                        FieldInfo fi = (FieldInfo)mi;
                        object oo = fi.GetValue(obj);
                        // How deep a copy Clone() makes depends on each type's own implementation.
                        if (oo is ICloneable)
                            fi.SetValue(objCopy, (oo as ICloneable).Clone());
                        else
                            fi.SetValue(objCopy, DeepCopy(oo));
                    }
                    else if (mi.MemberType == MemberTypes.Property)
                    {
                        PropertyInfo pi = (PropertyInfo)mi;
                        //确定获取或设置索引属性的方法。
                        if (pi.GetSetMethod(false) != null && pi.GetIndexParameters().Length == 0)
                        {
                            object oo = pi.GetValue(obj, null);
                            if (oo is ICloneable)
                                pi.SetValue(objCopy, (oo as ICloneable).Clone(), null);
                            else
                                pi.SetValue(objCopy, DeepCopy(oo), null);
                        }
                    }
                }
            }
            return objCopy;
        }
    }
}
