/*
 * On Awake, finds the methods declared on this class, public and non-public instance ones, that
 * carry the FactorySetter attribute and invokes each as a parameterless action. The one shown
 * installs a new VuforiaBehaviourComponentFactory as BehaviourComponentFactory.Instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Vuforia component factory setter
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        void Awake()
        {
            //Get methods with Component Factory Binding attribute
            List<MethodInfo> methods = GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToList();
            // DeclaredOnly limits both searches to methods written on this class, leaving
            // inherited ones out.
            methods.AddRange(GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            foreach (MethodInfo method in methods)
            {
                foreach (Attribute attribute in method.GetCustomAttributes(true))
                {
                    if (attribute is FactorySetter)
                    {
                        // The delegate is bound to this instance, so only methods with no
                        // parameters and a void return fit Action.
                        Action callback = Delegate.CreateDelegate(typeof (Action), this, method) as Action;

                        if (callback != null)
                            callback();
                    }
                }
            }
        }

        /// <summary>
        /// Set Vuforia behaviour component factory
        /// </summary>
        [FactorySetter]
        void SetBehaviourComponentFactory()
        {
            Debug.Log("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
    }
}
