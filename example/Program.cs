using System;
using System.Globalization;
using System.Reflection;

/*
 * Does the link host's part: creates the proxy, sets the pad file, logs in, calls one member
 * by name and prints its result.
 */

namespace ActD3Hlpr.Example
{
    public static class Program
    {
        /// <summary>
        /// Usage: PADFILE USER PASSWORD MEMBER [ARGUMENTS...]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("Usage: PADFILE USER PASSWORD MEMBER [ARGUMENTS...]");
                return 2;
            }
            QUAVIREXActProxy proxy = new QUAVIREXActProxy();
            if (!proxy.SetPadFile(args[0]))
            {
                Console.Error.WriteLine("The pad file " + args[0] + " was not found.");
                return 1;
            }
            proxy.Login(args[1], args[2]);
            object result = CallMember(proxy, args[3], args[4..]);
            IRDIHelperListResults list = result as IRDIHelperListResults;
            if (list != null)
            {
                for (int i = 0; i <= list.Count() - 1; i++)
                    Console.WriteLine(list.Item(i));
            }
            else
                Console.WriteLine(result);
            proxy.Logout();
            return 0;
        }

        // Calls the public method, or reads the public property, named member, as a COM host
        // does: each argument is converted to its parameter's type.
        private static object CallMember(QUAVIREXActProxy proxy, string member, string[] arguments)
        {
            MethodInfo method = typeof(QUAVIREXActProxy).GetMethod(member);
            if (method == null)
                return typeof(QUAVIREXActProxy).GetProperty(member).GetValue(proxy);
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i <= parameters.Length - 1; i++)
                values[i] = Convert.ChangeType(arguments[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
            return method.Invoke(proxy, values);
        }
    }
}
