/*
 * Gives each derived class T a single instance created lazily. Instance reads a static field of a
 * nested class whose static constructor, which the runtime runs once on first access, builds T
 * through reflection using its non-public instance constructor. A T without such a constructor
 * gets a TypeLoadException. Because this happens inside a static constructor, callers see it
 * wrapped in a TypeInitializationException.
 */
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace DallaVo
{
	public abstract class SingletonBase<T> where T : class
	{
	    protected SingletonBase()
	    { 
	    }
	
	    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
	    public static T Instance
	    { 
	    	get { return SingletonFactory.Instance; }
	    }
	
	
	    private class SingletonFactory
	    {
	        private SingletonFactory()
	        { 
	        }
	
	        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline")]
	        static SingletonFactory() 
	        { 
	        	Instance = GetInstance(); 
	        }
	
	        internal static readonly T Instance;
	
	        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Type.InvokeMember")]
	        private static T GetInstance()
	        {
	            Type type = typeof(T); 
	            try
	            {
	                // NonPublic without Public means a constructor that is only public is not
	                // found, and the call falls to the catch. An exception thrown by the
	                // constructor itself is not caught here.
	                T result = (T)type.InvokeMember(type.Name, 
                                    System.Reflection.BindingFlags.CreateInstance
                                        | System.Reflection.BindingFlags.Instance
    	                                | System.Reflection.BindingFlags.NonPublic, 
    	                                    null, null, null, CultureInfo.InvariantCulture);
                return result; 
            }
            catch(System.MissingMethodException e)
            {
                throw new TypeLoadException(String.Format(CultureInfo.CurrentCulture, 
                    "The type '{0}' must have a private constructor to be used in the Singleton pattern.", 
                    type.FullName), e);
            }
        
        }
    }
}
}
