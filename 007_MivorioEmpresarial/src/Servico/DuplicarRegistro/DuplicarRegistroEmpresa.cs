/*
 * Copies one table's rows from an origin company to a destination company in two steps. First, a
 * subclass-supplied SQL query loads the rows to copy as T objects; then each object is inserted
 * inside a single transaction. Duplicar runs both steps and stores the progress callback in a
 * field that Salvar reads. The callback receives per-row progress and the final outcome as text.
 * Reading and writing use separate RepositorioBase instances.
 */
using Mivorio.Empresarial.Dominio.Interfaces;
using Mivorio.Empresarial.Repositorio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public abstract class DuplicarRegistroEmpresa<T> : IDuplicarRegistroEmpresa where T : class
    {
        #region Campos

        /// <summary>
        /// Overwritten on each Duplicar call, so two overlapping calls on one instance both report
        /// through the later callback; a null callback silences all messages.
        /// </summary>
        private Action<String> _callback;

        #endregion Campos

        #region Métodos Privados

        private ObservableCollection<T> ObterRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                               Int32 codigoEmpresaDestino,
                                                               Int32 codigoUsuario)
        {
            using (RepositorioBase contexto = new RepositorioBase())
            {
                String sqlPesquisaRegistrosDuplicar = ObterSqlPesquisaRegistrosDuplicar(codigoEmpresaOrigem, codigoEmpresaDestino, codigoUsuario);

                try
                {
                    // ToList materializes the result while the context is still open, before the
                    // using block disposes it.
                    IList<T> listaRegistrosDuplicar = contexto.BuscarTodosPorQuery<T>(sqlPesquisaRegistrosDuplicar).ToList();

                    return new ObservableCollection<T>(listaRegistrosDuplicar);
                }
                catch (Exception)
                {
                    // Rethrows unchanged, so a query failure reaches Duplicar's caller before any
                    // insert or callback message.
                    throw;
                }
            }
        }

        private void Salvar(ObservableCollection<T> listaRegistrosDuplicar)
        {
            using (RepositorioBase contexto = new RepositorioBase())
            {
                Int32 totalRegistrosDuplicar = listaRegistrosDuplicar.Count;

                try
                {
                    if (totalRegistrosDuplicar > 0)
                    {
                        Int32 registroAtual = 0;

                        // The transaction opens only when there are rows, so an empty result
                        // writes nothing and sends the "none found" message.
                        contexto.AbrirTransacao();

                        foreach (T registro in listaRegistrosDuplicar)
                        {
                            contexto.Inserir(registro);

                            // Pre-increment makes the count start at 1: with 3 rows the messages
                            // read 1 de 3, 2 de 3 and 3 de 3.
                            _callback?.Invoke(string.Format("Duplicando registros: {0} de {1}", ++registroAtual, totalRegistrosDuplicar));
                        }

                        // All inserts commit together, and the success message follows only a
                        // successful commit.
                        contexto.Commit();

                        _callback?.Invoke("Duplicação concluída com sucesso");
                    }
                    else
                    {
                        _callback?.Invoke("Nenhum registro encontrado para ser duplicado");
                    }
                }
                catch (Exception)
                {
                    // Any exception in the try block, including one thrown by the callback, rolls
                    // back every insert made so far, sends the error message and is then rethrown.
                    contexto.RollBack();

                    _callback?.Invoke("Duplicação concluída com erro. Nenhum registro duplicado");

                    throw;
                }
            }
        }

        #endregion Métodos Privados

        #region Métodos Protegidos

        /// <summary>
        /// Subclasses return the SELECT whose rows BuscarTodosPorQuery turns into T objects. Salvar
        /// inserts those objects unchanged, so the query itself must supply the destination
        /// company, user and dates.
        /// </summary>
        protected abstract string ObterSqlPesquisaRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                                    Int32 codigoEmpresaDestino,
                                                                    Int32 codigoUsuario);

        #endregion Métodos Protegidos

        #region Métodos Públicos

        public void Duplicar(Int32 codigoEmpresaOrigem,
                             Int32 codigoEmpresaDestino,
                             Int32 codigoUsuario,
                             Action<String> callback)
        {
            // Stored before either step runs, because Salvar reads the field rather than taking
            // the callback as a parameter.
            _callback = callback;

            ObservableCollection<T> listaRegistrosDuplicar = ObterRegistrosDuplicar(codigoEmpresaOrigem,
                                                                                    codigoEmpresaDestino,
                                                                                    codigoUsuario);
            Salvar(listaRegistrosDuplicar);
        }

        #endregion Métodos Públicos
    }
}
