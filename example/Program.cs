using System;
using sydaVio.Observer.Unity;

namespace sydaVio.Observer.Example
{
    /// <summary>
    /// Sends one event for each word given on the command line.
    /// </summary>
    public class Sender : EObject
    {
        public override void OnEventHandler(object sender, ERespond e)
        {
        }
    }

    /// <summary>
    /// A plain object that listens to the sender and answers.
    /// </summary>
    public class Listener : EObject
    {
        public override void OnEventHandler(object sender, ERespond e)
        {
            Console.WriteLine("Listener received " + e.Type);
            e.MethOut?.Invoke("Listener got " + e.Type);
        }
    }

    /// <summary>
    /// A Unity component that hangs its own handler on the sender and answers.
    /// </summary>
    public class Component : EMonoObject
    {
        public void Watch(EObject other) => other.AddEventListener(OnEventHandler);

        protected override void OnEventHandler(object sender, ERespond e)
        {
            Console.WriteLine("Component received " + e.Type);
            e.MethOut?.Invoke("Component got " + e.Type);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var sender = new Sender();
            sender.AddEventListener(new Listener().OnEventHandler);
            new Component().Watch(sender);

            foreach (var word in args)
            {
                sender.DispatchEvent(new ERespond(answer => Console.WriteLine("Answer: " + answer), word));
            }
        }
    }
}
