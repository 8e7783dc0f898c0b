/*
 * Builds a delegate that calls a constructor of a type chosen at run time by compiling an
 * expression tree, which casts each element of an object array to the matching parameter type.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class ExpressionTreeConstructorHelper
    {
        public delegate object ConstructorDelegate(params object[] args);

        public static ConstructorDelegate CreateConstructor(Type type, params Type[] parameters)
        {
            // new Foo(args[0], args[1], args[2]...);
            var constructorInfoObj = type.GetConstructor(parameters);
            var paramExpr = Expression.Parameter(typeof(object[]));

            // Each element is cast to its parameter type, so a value of the wrong type makes the
            // delegate throw InvalidCastException when called.
            var argsExpr = parameters.Select((paramType, index) =>
                Expression.Convert(Expression.ArrayAccess(paramExpr, Expression.Constant(index)), paramType)).ToArray( );

            var newExpr = Expression.New(constructorInfoObj, argsExpr);
            var lambda = Expression.Lambda<ConstructorDelegate>(newExpr, paramExpr);
            var compiled = lambda.Compile( );
            return compiled;
        }
    }
}
