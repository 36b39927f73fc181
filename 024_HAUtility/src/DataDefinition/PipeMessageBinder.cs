using System;
using System.Runtime.Serialization;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// Lets BinaryFormatter build from pipe bytes only this assembly's message types and what their
    /// fields hold: object, string, primitives, enums, arrays of them and System.Collections.Generic
    /// types whose arguments pass too. Any other type stops the read with a SerializationException.
    /// </summary>
    public sealed class PipeMessageBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowedType(type))
            {
                throw new SerializationException("Unexpected type in pipe message: " + typeName);
            }
            return type;
        }

        private static bool IsAllowedType(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowedType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowedType(argument))
                    {
                        return false;
                    }
                }
                return type.Namespace == "System.Collections.Generic" || type.Assembly == typeof(PipeMessageBinder).Assembly;
            }
            return type.Assembly == typeof(PipeMessageBinder).Assembly || type.IsPrimitive || type.IsEnum
                || type == typeof(object) || type == typeof(string);
        }
    }
}
