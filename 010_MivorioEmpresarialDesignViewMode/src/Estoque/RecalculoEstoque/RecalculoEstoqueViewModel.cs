/*
 * Backs a stock recalculation screen, keeping the filter values the view binds to (branch, group,
 * subgroup, product, dates, processing type and module) and offering a product search.
 * Construction starts a background task that loads every material from the stock repository into a
 * private list. BuscarProduto then filters that in-memory list by the typed text into Items.
 * Searches made before the load finishes run against the initial empty list.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Repositorio.Estoque;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Design.ViewModels.Estoque.RecalculoEstoque
{
    public class RecalculoEstoqueViewModel : Screen
    {
        #region [ Declaracoes ]

        private readonly EstoqueRepositorio _estoqueRepositorio;
        private DateTime? _dataInicial;
        private DateTime? _dataFinal;
        private string _codigoFilial;
        private string _codigoProduto;
        private string _codigoGrupo;
        private string _codigoSubGrupo;
        private string _dataInicialInformacoes;
        private string _dataFinalInformacoes;
        private int _tipoProcessamento;
        private int _moduloRecalculo;
        private readonly bool X_Controle_por_Lote;
        private readonly bool X_Controle_por_Almoxarifado;
        private readonly bool X_Estoque_Importacao_Dados;
        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// Display strings in the form code - description, rebuilt from scratch by each
        /// BuscarProduto call.
        /// </summary>
        public ObservableCollection<string> Items { get; set; }
        /// <summary>
        /// Except CodigoProduto, which BuscarProduto reads, these filter properties are only stored
        /// and announced within this class.
        /// </summary>
        public string CodigoFilial
        {
            get { return _codigoFilial; }
            set
            {
                _codigoFilial = value;
                NotifyOfPropertyChange(() => CodigoFilial);
            }
        }
        public string CodigoGrupo
        {
            get { return _codigoGrupo; }
            set
            {
                _codigoGrupo = value;
                NotifyOfPropertyChange(() => CodigoGrupo);
            }
        }
        public string DataInicialInformacoes
        {
            get { return _dataInicialInformacoes; }
            set
            {
                _dataInicialInformacoes = value;
                NotifyOfPropertyChange(() => DataInicialInformacoes);
            }
        }
        public string DataFinalInformacoes
        {
            get { return _dataFinalInformacoes; }
            set
            {
                _dataFinalInformacoes = value;
                NotifyOfPropertyChange(() => DataFinalInformacoes);
            }
        }
        public string CodigoSubGrupo
        {
            get { return _codigoSubGrupo; }
            set
            {
                _codigoSubGrupo = value;
                NotifyOfPropertyChange(()=> CodigoSubGrupo);
            }
        }
        public string CodigoProduto
        {
            get { return _codigoProduto; }
            set
            {
                _codigoProduto = value;
                NotifyOfPropertyChange(() => CodigoProduto);
            }
        }
        public int TipoProcessamento
        {
            get { return _tipoProcessamento; }
            set
            {
                _tipoProcessamento = value;
                NotifyOfPropertyChange(() => TipoProcessamento);
            }
        }
        public int ModuloRecalculo
        {
            get { return _moduloRecalculo; }
            set
            {
                _moduloRecalculo = value;
                NotifyOfPropertyChange(() => ModuloRecalculo);
            }
        }
        public DateTime? DataInicial
        {
            get { return _dataInicial; }
            set
            {
                _dataInicial = value;
                NotifyOfPropertyChange(() => DataInicial);
            }
        }
        public DateTime? DataFinal
        {
            get { return _dataFinal; }
            set
            {
                _dataFinal = value;
                NotifyOfPropertyChange(() => DataFinal);
            }
        }
        #endregion

        #region [ Campos ]
        /// <summary>
        /// Starts empty and is replaced as a whole when the background load completes, since ToList
        /// builds a new list before the assignment.
        /// </summary>
        private List<Material> _materiais = new List<Material>();
        #endregion

        #region [ Construtores ]
        public RecalculoEstoqueViewModel(IRepositorioBase repositorioBase)
        {
            Items = new ObservableCollection<string>();

            _estoqueRepositorio = new EstoqueRepositorio(repositorioBase);

            // Returns right after starting the load, without waiting for it.
            CarregarDadosPesquisas();
        }
        #endregion

        private void CarregarDadosPesquisas()
        {
            // The task is started but neither awaited nor kept, so its completion is not reported
            // to the caller.
            var buscaProdutos = new Task(() =>
            {
                PopularObjetosPesquisas();
            });

            buscaProdutos.Start();
        }

        private void PopularObjetosPesquisas()
        {
            _materiais = _estoqueRepositorio.ObterEntidades<Material>("").ToList();
        }

        /// <summary>
        /// Lists the loaded products whose code or description holds the typed text, ignoring case;
        /// an empty text lists them all.
        /// </summary>
        public void BuscarProduto()
        {
            // Clearing first means each search replaces the previous results rather than adding to
            // them.
            Items.Clear();

            // The code test is a case-sensitive substring match on the code's text, so typing 12
            // matches codes 12, 112 and 1203; the description test lowercases both sides, and a
            // null description matches only by code. A match on code 12 described as Screw shows
            // as 12 - Screw.
            _materiais.Where(x => string.IsNullOrEmpty(CodigoProduto) || x.CodigoMaterial.ToString().Contains(CodigoProduto) || x.Descricao?.ToLower().Contains(CodigoProduto.ToLower()) == true).ToList()
                .ForEach(x => Items.Add(x.CodigoMaterial + " - " + x.Descricao));
        }
    }
}
