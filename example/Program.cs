// The start: a console host that does the CAO engine's part and no more. It creates the provider's
// controller, connects it, passes one Execute or AddVariable call on and prints what comes back.
//   Example.exe "<connect options>" [Command | @Variable "<variable options>"] [param ...]
// A param "int:N" is an int, "bool:true" a bool, "file:PATH" the file's bytes; others are strings.
using System;
using System.IO;
using System.Linq;
using System.Net;
using CaoProv.PELVITIA.IoTPlatform;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                var controller = new CaoManagedProvController();
                controller.Connect("Example", args[0]);
                if (args.Length == 1)
                {
                    Print(controller.get_VariableNames(""));
                }
                else if (args[1].StartsWith("@"))
                {
                    var variable = controller.AddVariable(args[1], args[2]);
                    if (args.Length > 3)
                    {
                        variable.Value = ConvertParameter(args[3]);
                    }
                    else
                    {
                        Print(variable.Value);
                    }
                }
                else
                {
                    Print(controller.Execute(args[1], Parameters(args.Skip(2).ToArray())));
                }
                return 0;
            }
            catch (Exception ex)
            {
                var listenerException = ex as HttpListenerException;
                Console.Error.WriteLine(listenerException == null
                    ? string.Format("{0}: {1}", ex.GetType().FullName, ex.Message)
                    : string.Format("{0}: {1} (ErrorCode {2})", ex.GetType().FullName, ex.Message, listenerException.ErrorCode));
                return 1;
            }
        }

        /// <summary>
        /// No param: null; one plain param: that string; several: a string[] when all are plain, else an object[].
        /// </summary>
        private static object Parameters(string[] parameters)
        {
            object[] values = parameters.Select(ConvertParameter).ToArray();
            if (values.Any(value => !(value is string)))
            {
                return values;
            }
            if (parameters.Length <= 1)
            {
                return parameters.FirstOrDefault();
            }
            return parameters;
        }

        private static object ConvertParameter(string parameter)
        {
            if (parameter.StartsWith("int:"))
            {
                return int.Parse(parameter.Substring(4));
            }
            if (parameter.StartsWith("bool:"))
            {
                return bool.Parse(parameter.Substring(5));
            }
            if (parameter.StartsWith("file:"))
            {
                return File.ReadAllBytes(parameter.Substring(5));
            }
            return parameter;
        }

        /// <summary>
        /// Null as nothing, an array one element a line, anything else as its text.
        /// </summary>
        private static void Print(object result)
        {
            var array = result as Array;
            if (array != null)
            {
                foreach (object element in array)
                {
                    Console.WriteLine(element);
                }
            }
            else if (result != null)
            {
                Console.WriteLine(result);
            }
        }
    }
}
