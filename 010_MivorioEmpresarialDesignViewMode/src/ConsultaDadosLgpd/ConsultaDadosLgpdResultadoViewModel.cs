/*
 * Backs a grid of LGPD entity records found by CPF or CNPJ and the row actions on it.
 * BuscarDadosGrid fills a working list inside DefinirProcesso, then copies it into the bound
 * Resultados collection. Editar passes the row's entity code out through EventoEditar. Excluir and
 * Anonimizar send the single row through ExecutarProcessoValidacoes with a confirmation message
 * and an error message, then raise EventoAtualizar so the subscriber can reload. SelecionarTodos
 * copies its value onto every row's Selecionado flag.
 */
using DevExpress.Mvvm;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class ConsultaDadosLgpdResultadoViewModel : ConsultaDadosLgpdBase
    {

        public delegate void EditarEventHandler(int codigoEntidade);

        public delegate void AtualizarEventHandler();

        public event EditarEventHandler EventoEditar;

        public event AtualizarEventHandler EventoAtualizar;

        /// <summary>
        /// Holds the rows from the latest search; BuscarDadosGrid replaces it with a new list on
        /// each call.
        /// </summary>
        public List<DadosGridEntidade> _dadosGridEntidades;

        private bool _selecionarTodos;

        public bool SelecionarTodos
        {
            get { return _selecionarTodos; }
            set
            {
                _selecionarTodos = value;
                NotifyOfPropertyChange(() => SelecionarTodos);
                // The flag is stored and announced first, then pushed to every row, so the header
                // checkbox and the rows agree.
                MarcarDesmacarTodos(value);


            }
        }

        private Caliburn.Micro.BindableCollection<DadosGridEntidade> _resultados = new Caliburn.Micro.BindableCollection<DadosGridEntidade>();

        public Caliburn.Micro.BindableCollection<DadosGridEntidade> Resultados
        {
            get { return _resultados; }
            set { _resultados = value; NotifyOfPropertyChange(() => Resultados); }
        }

        private bool _selecionado;

        public bool Selecionado
        {
            get { return _selecionado; }
            set { _selecionado = value; NotifyOfPropertyChange(() => Selecionado); }
        }

        public ConsultaDadosLgpdResultadoViewModel() : base()
        {
            Editar = new DelegateCommand<DadosGridEntidade>(EditarClick);
            Excluir = new DelegateCommand<DadosGridEntidade>(ExcluirClick);
            Anonimizar = new DelegateCommand<DadosGridEntidade>(AnonimizarClick);
        }

        public DevExpress.Mvvm.ICommand<DadosGridEntidade> Editar { get; private set; }

        public DevExpress.Mvvm.ICommand<DadosGridEntidade> Anonimizar { get; private set; }

        public DevExpress.Mvvm.ICommand<DadosGridEntidade> Excluir { get; private set; }

        #region Eventos

        private void EditarClick(DadosGridEntidade dadosGridEntidade)
        {
            // EventoEditar is invoked directly, so a handler must be subscribed before this
            // command runs.
            EventoEditar(dadosGridEntidade.CodigoEntidade);
        }

        private void AnonimizarClick(DadosGridEntidade dadosGridEntidade)
        {

            string mensagemPadrao = "Atenção esta ação é irreversível.\r Deseja realmente anonimizar este dado?";
            string mensagemErro = "Esta ação não pode ser executada.\r Existem obrigações legais vinculadas a esta informação!";
            // Only the second callback slot is filled here, with anonymization; the delete slot is
            // null.
            ExecutarProcessoValidacoes(new List<DadosGridEntidade>() { dadosGridEntidade }, mensagemPadrao, mensagemErro, null, x =>
            {
                AnonimizacaoDados(x);
                EventoAtualizar();
            }, null, false, null);

        }

        private void ExcluirClick(DadosGridEntidade dadosGridEntidade)
        {
            string mensagemPadrao = "Atenção esta ação é irreversível.\r Deseja realmente excluir este dado?";
            string mensagemErro = "Esta ação não pode ser executada.\r Existem obrigações legais vinculadas a esta informação!";
            // Two callbacks are passed: the first deletes the row, the second anonymizes it
            // through AnonimizarClickExcluir. Each raises EventoAtualizar afterwards.
            ExecutarProcessoValidacoes(new List<DadosGridEntidade>() { dadosGridEntidade }, mensagemPadrao, mensagemErro, x =>
            {
                ExclucaoDados(x);
                EventoAtualizar();

            }, x =>
            {
                 
                AnonimizarClickExcluir(x);
                EventoAtualizar();

            }, null, false, null);
        }

   
        #endregion


        /// <summary>
        /// Busca Dados da Grid
        /// </summary>
        /// <param name="cpfCnpj">CNPJ || CPF</param>
        public void BuscarDadosGrid(string cpfCnpj)
        {
            try
            {
                // A new list on each search keeps rows from an earlier CPF or CNPJ out of this
                // result.
                _dadosGridEntidades = new List<DadosGridEntidade>();

                DefinirProcesso(() =>
                {
                    _dadosGridEntidades.AddRange(RetornoEntidade(cpfCnpj));
                }, "Aguarde...");

                // Clearing before AddRange means the grid shows only this search's rows.
                Resultados.Clear();

                Resultados.AddRange(_dadosGridEntidades);

                Resultados.Refresh();

            }
            catch (Exception ex)
            {

                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Marcar ou Desmacar todos os itens na lista
        /// </summary>
        private void MarcarDesmacarTodos(bool valor)
        {
            // ToList takes a snapshot, so the flag is set on each row without iterating the bound
            // collection itself.
            Resultados.ToList()
           .ForEach(x =>
           {
               x.Selecionado = valor;
           });

            Resultados.Refresh();

            // Notifications are turned back on and a change for Resultados is raised, so bound
            // views pick up the new row flags.
            Resultados.IsNotifying = true;

            NotifyOfPropertyChange(() => Resultados);
        }

    }
}
