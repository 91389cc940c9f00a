// Stand-in for StrangeIoC's signal command binder: a dispatched signal creates, injects and executes its commands, in sequence or all at once.
using System;
using System.Collections.Generic;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
        internal Action onDone;
        internal bool retained;

        public abstract void Execute();

        public void Retain() => retained = true;

        /// <summary>
        /// There is no Fail or Cancel here to stop a sequence, unlike StrangeIoC's Command.
        /// </summary>
        public void Release() => onDone?.Invoke();
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool isSequence;
        internal BaseSignal signal;
        internal Action<object[]> listener;

        public CommandBinding To<T>() where T : Command
        {
            commands.Add(typeof(T));
            return this;
        }

        public CommandBinding InSequence()
        {
            isSequence = true;
            return this;
        }
    }

    public class SignalCommandBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly List<CommandBinding> bindings = new List<CommandBinding>();

        public SignalCommandBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public CommandBinding Bind<T>() where T : BaseSignal
        {
            // StrangeIoC binds a signal type with no binding as a singleton here. This stub does
            // not, so it expects the signal to be bound already.
            CommandBinding binding = new CommandBinding { signal = injectionBinder.GetInstance<T>() };
            binding.listener = args => ReactTo(binding, args);
            binding.signal.commandListeners.Add(binding.listener);
            bindings.Add(binding);
            return binding;
        }

        internal void OnRemove()
        {
            foreach (CommandBinding binding in bindings)
            {
                binding.signal.commandListeners.Remove(binding.listener);
            }
        }

        private void ReactTo(CommandBinding binding, object[] args)
        {
            Dictionary<Type, object> values = new Dictionary<Type, object>();
            for (int i = 0; i < args.Length; i++)
            {
                values[binding.signal.Types[i]] = args[i];
            }
            if (binding.isSequence)
            {
                RunFrom(binding.commands.ToArray(), 0, values);
                return;
            }
            foreach (Type type in binding.commands.ToArray())
            {
                Run(type, values, null);
            }
        }

        private void RunFrom(Type[] commands, int index, Dictionary<Type, object> values)
        {
            if (index < commands.Length)
            {
                Run(commands[index], values, () => RunFrom(commands, index + 1, values));
            }
        }

        private void Run(Type type, Dictionary<Type, object> values, Action onDone)
        {
            Command command = (Command)Activator.CreateInstance(type);
            injectionBinder.injector.Inject(command, values);
            command.onDone = onDone;
            command.Execute();
            if (!command.retained)
            {
                command.onDone?.Invoke();
            }
        }
    }
}
