/*
 * Starts the iOS app with AppDelegate as its application delegate, after subscribing two handlers
 * that write to the console whenever an exception crosses between Objective-C and managed code.
 * Any exception that escapes startup is logged and then rethrown.
 */
using System;
using Firebase.Core;
using ObjCRuntime;
using Shiny;
using UIKit;

namespace VelraTra
{
    public class Program
    {
        // This is the main entry point of the application.
        static void Main(string[] args)
        {
            // if you want to use a different Application Delegate class from "AppDelegate.cs"
            // you can specify it here.
            try
            {
                // Both handlers only log. They never set args.ExceptionMode, so the runtime keeps
                // its default marshaling mode.
                Runtime.MarshalObjectiveCException += Runtime_MarshalObjectiveCException;

                Runtime.MarshalManagedException += Runtime_MarshalManagedException;

                // The call blocks for the life of the app, so the catch below only sees exceptions
                // that end it.
                UIApplication.Main(args, null, typeof(AppDelegate));
            }
            catch (Exception e)
            {
                Console.WriteLine("Main method exception: {0}", e.ToString());

                // A bare throw keeps the original stack trace, so the process still fails as
                // before, just with a log line first.
                throw;
            }
        }

        private static void Runtime_MarshalObjectiveCException(object sender, MarshalObjectiveCExceptionEventArgs args)
        {
            Console.WriteLine("Marshaling Objective-C exception");
            Console.WriteLine("    Exception: {0}", args.Exception);
            Console.WriteLine("    Mode: {0}", args.ExceptionMode);
        }

        private static void Runtime_MarshalManagedException(object sender, MarshalManagedExceptionEventArgs args)
        {
            Console.WriteLine("Marshaling managed exception");
            Console.WriteLine("    Exception: {0}", args.Exception);
            Console.WriteLine("    Mode: {0}", args.ExceptionMode);
        }
    }
}
