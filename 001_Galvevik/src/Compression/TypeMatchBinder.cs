/*
 * A reflection binder that picks members by exact type equality, with none of the default binder's
 * widening or conversion. An optional return type filters methods. Optional type arguments limit
 * matching to generic method definitions, which are closed over those arguments before their
 * parameters are compared. Each selection method walks the candidates in order and returns the
 * first match or null, so candidate order settles ties.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Compression
{
    internal sealed class TypeMatchBinder : Binder
    {
        private Type returnType;

        private Type[] typeArguments;

        /// <summary>
        /// True only for a non-null, non-empty array, so an empty array behaves the same as no type
        /// arguments.
        /// </summary>
        private bool hasTypeArguments;

        public TypeMatchBinder()
        {
        }

        public TypeMatchBinder(Type returnType)
        {
            this.returnType = returnType;
        }

        public TypeMatchBinder(Type returnType, Type[] typeArguments)
        {
            this.returnType = returnType;
            this.typeArguments = typeArguments;
            this.hasTypeArguments = typeArguments != null && typeArguments.Length != 0;
        }

        public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
        {
            for (int i = 0; i < match.Length; i++)
            {
                FieldInfo field = match[i];
                // A null value fits any reference-type or Nullable<T> field but no other value
                // type. A non-null value needs a runtime type exactly equal to the field type, so
                // a string value does not bind to an object field.
                if (value == null ? !field.FieldType.IsValueType || Nullable.GetUnderlyingType(field.FieldType) != null : field.FieldType.Equals(value.GetType()))
                {
                    return field;
                }
            }
            return null;
        }

        public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
        {
            state = null;
            for (int i = 0; i < match.Length; i++)
            {
                MethodBase method = match[i];
                // Generic definitions are considered only when type arguments were given, and
                // non-generic methods only when none were. For example, with no type arguments,
                // M<T>() is skipped.
                if (this.hasTypeArguments != method.IsGenericMethodDefinition)
                {
                    continue;
                }
                if (this.hasTypeArguments)
                {
                    try
                    {
                        // MakeGenericMethod throws when the argument count or the constraints
                        // don't fit. Such a candidate is skipped instead of failing the whole
                        // bind.
                        method = ((MethodInfo)method).MakeGenericMethod(this.typeArguments);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (this.ParametersMatchArguments(parameters, args))
                {
                    return method;
                }
            }
            return null;
        }

        /// <summary>
        /// Only InvalidCastException becomes null; other exceptions from Convert.ChangeType, such
        /// as FormatException or OverflowException, propagate.
        /// </summary>
        public override object ChangeType(object value, Type type, CultureInfo culture)
        {
            try
            {
                return Convert.ChangeType(value, type);
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }

        /// <summary>
        /// BindToMethod matches arguments by position and ignores names, so there is nothing to
        /// reorder, and the state it returns is null.
        /// </summary>
        public override void ReorderArgumentArray(ref object[] args, object state)
        {
        }

        public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
        {
            MethodBase result = null;
            MethodInfo methodInfo = null;
            for (int i = 0; i < match.Length; i++)
            {
                MethodBase method = match[i];
                if (this.hasTypeArguments != method.IsGenericMethodDefinition)
                {
                    continue;
                }
                if (this.hasTypeArguments)
                {
                    Type[] genericArguments = method.GetGenericArguments();
                    // This cheap arity check runs before MakeGenericMethod, which would otherwise
                    // throw for a wrong argument count.
                    if (genericArguments.Length != this.typeArguments.Length)
                    {
                        continue;
                    }
                }
                // Return-type filtering applies only to MethodInfo. A ConstructorInfo skips it and
                // is matched on its parameters alone.
                if (method is MethodInfo)
                {
                    methodInfo = (MethodInfo)method;
                    if (this.hasTypeArguments)
                    {
                        try
                        {
                            method = methodInfo = methodInfo.MakeGenericMethod(this.typeArguments);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                    // The check uses the closed method's return type. A filter of List<int>
                    // therefore matches a definition returning List<T> when it is closed with int.
                    if (this.returnType != null && !methodInfo.ReturnType.Equals(this.returnType))
                    {
                        continue;
                    }
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (!ParametersMatchTypes(parameters, types))
                {
                    continue;
                }
                result = method;
                break;
            }
            return result;
        }

        public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
        {
            for (int i = 0; i < match.Length; i++)
            {
                PropertyInfo property = match[i];
                // The property type must equal returnType exactly. A null returnType matches no
                // property, because Type.Equals(null) is false.
                if (property.PropertyType.Equals(returnType) && ParametersMatchTypes(property.GetIndexParameters(), indexes))
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts must be equal, so optional parameters and params arrays are never expanded. For
        /// example, two arguments against three parameters fail at once.
        /// </summary>
        private bool ParametersMatchArguments(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                Type parameterType = parameters[i].ParameterType;
                // This uses the same null rule as BindToField. A boxed int argument matches only
                // an int parameter, never long or object.
                if (args[i] == null ? parameterType.IsValueType && Nullable.GetUnderlyingType(parameterType) == null : !parameterType.Equals(args[i].GetType()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares each position for exact equality. A by-ref parameter, for example int&amp;,
        /// therefore needs the matching by-ref type in types.
        /// </summary>
        private static bool ParametersMatchTypes(ParameterInfo[] parameters, Type[] types)
        {
            if (parameters.Length != types.Length)
            {
                return false;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                if (!parameters[i].ParameterType.Equals(types[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
