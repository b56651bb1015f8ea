// Stands in for Ninject's IKernel/StandardKernel (not served): a small working container. Bind<T>()
// or Bind(type) followed by To<TImpl>(), To(type), ToSelf() or ToMethod(factory) registers how T is made;
// Get<T>() builds it, filling the constructor with the most parameters the container can resolve.
// An unbound concrete class is built the same way, as Ninject does for self-bindable types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ninject
{
    public interface IKernel
    {
        IBindingToSyntax<T> Bind<T>();

        IBindingToSyntax<object> Bind(Type servico);

        T Get<T>();
    }

    public interface IBindingToSyntax<T>
    {
        void To<TImplementation>() where TImplementation : T;

        void To(Type implementacao);

        void ToSelf();

        void ToMethod(Func<IContext, T> metodo);
    }

    /// <summary>
    /// What a ToMethod factory receives (the code's factories read nothing from it).
    /// </summary>
    public interface IContext
    {
    }

    public class StandardKernel : IKernel, IContext
    {
        private readonly Dictionary<Type, Func<object>> _ligacoes = new Dictionary<Type, Func<object>>();

        public IBindingToSyntax<T> Bind<T>() => new Ligacao<T>(this, typeof(T));

        public IBindingToSyntax<object> Bind(Type servico) => new Ligacao<object>(this, servico);

        public T Get<T>() => (T)Get(typeof(T));

        private object Get(Type servico)
        {
            Func<object> fabrica;
            lock (_ligacoes)
                _ligacoes.TryGetValue(servico, out fabrica);

            if (fabrica != null)
                return fabrica();
            if (servico.IsClass && !servico.IsAbstract)
                return Construir(servico);

            throw new ActivationException($"Error activating {servico.Name}: no matching bindings are available, and the type is not self-bindable.");
        }

        private bool PodeResolver(Type tipo)
        {
            lock (_ligacoes)
                if (_ligacoes.ContainsKey(tipo))
                    return true;
            return tipo.IsClass && !tipo.IsAbstract && tipo != typeof(string) && !tipo.IsArray;
        }

        private object Construir(Type tipo)
        {
            var construtor = tipo.GetConstructors()
                .Where(c => c.GetParameters().All(p => PodeResolver(p.ParameterType)))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();

            if (construtor == null)
                throw new ActivationException($"Error activating {tipo.Name}: no constructor whose parameters can all be resolved.");

            return construtor.Invoke(construtor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        private void Registrar(Type servico, Func<object> fabrica)
        {
            // A second binding for the same service replaces the first here, whereas Ninject keeps
            // both bindings and Get then throws because more than one matching binding is
            // available.
            lock (_ligacoes)
                _ligacoes[servico] = fabrica;
        }

        private class Ligacao<T> : IBindingToSyntax<T>
        {
            private readonly StandardKernel _kernel;
            private readonly Type _servico;

            public Ligacao(StandardKernel kernel, Type servico)
            {
                _kernel = kernel;
                _servico = servico;
            }

            public void To<TImplementation>() where TImplementation : T => To(typeof(TImplementation));

            public void To(Type implementacao) => _kernel.Registrar(_servico, () => _kernel.Construir(implementacao));

            public void ToSelf() => To(_servico);

            /// <summary>
            /// The factory receives the kernel as its context, an IContext with no members in this
            /// stub, while Ninject's IContext exposes the kernel, the request and the parameters.
            /// </summary>
            public void ToMethod(Func<IContext, T> metodo) => _kernel.Registrar(_servico, () => metodo(_kernel));
        }
    }

    public class ActivationException : Exception
    {
        public ActivationException(string message) : base(message)
        {
        }
    }
}
