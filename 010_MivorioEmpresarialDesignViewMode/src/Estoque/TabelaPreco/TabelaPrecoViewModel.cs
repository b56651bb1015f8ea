/*
 * Drives a Caliburn.Micro screen that filters materials and adds the chosen ones as items to one
 * or more price tables. Each filter box is a string property. Its setter either clears the
 * matching code list in the shared _filtros object when the text is empty, or refills an
 * autocomplete suggestion list. Autocomplete picks, Return/Tab code lookups and the generic search
 * dialogs all write codes into that same object. Buscar passes _filtros to the material service to
 * fill the results grid, optionally computing a markup value from a purchase note. Gravar then
 * inserts every checked row into every chosen price table, after validation and a confirmation
 * dialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Caliburn.Micro;
using Mivorio.Empresarial.Controles;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Design.ViewModels.Padrao.TelaPesquisaGenerica;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.DBO;
using System.Text.RegularExpressions;
using Mivorio.Empresarial.Negocios.Compras;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using ToastNotifications.Messages;
using MaterialClassificacao = Mivorio.Empresarial.BD.Tabelas.MaterialClassificacao;

namespace Mivorio.Empresarial.Design.ViewModels.Estoque.TabelaPreco
{
    /// <summary>
    /// Derives from Screen, which supplies NotifyOfPropertyChange and TryClose. Empresa and filial
    /// are fixed at construction and stored in _filtros, so every table and note lookup on this
    /// screen reads them from there.
    /// </summary>
    public class TabelaPrecoViewModel : Screen
    {
        /// <summary>
        /// Built by CriarAtalhos in the constructor; AtalhoFecharTela simply returns this field.
        /// </summary>
        private RelayCommand _atalhoFecharTela;
        /// <summary>
        /// Used for the material, subgroup, group, brand, classification and type suggestion lists,
        /// code lookups and dialogs, and for the main Buscar query.
        /// </summary>
        private readonly BuscaMaterialServico _buscaMaterialServico;
        /// <summary>
        /// Supplies both note lists, ObterNotasFiscais and ObterOutrasNotas, for suggestions, code
        /// lookups and dialogs.
        /// </summary>
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        /// <summary>
        /// Reads the price tables of the current empresa/filial and performs the inserts and
        /// item-code queries in Gravar.
        /// </summary>
        private readonly BuscaTabelaPrecoServico _tabelaPrecoServico;
        /// <summary>
        /// Its ObterFornecedores list feeds the CodigoFornecedorPrincipal box, its lookup and its
        /// dialog.
        /// </summary>
        private readonly EntidadeRepositorio _repositorioEntidade;
        /// <summary>
        /// Used only by Buscar, to compute ValorCalculado for each row when Markup is on.
        /// </summary>
        private readonly CompraServico _compraServico;
        /// <summary>
        /// Singleton instance taken in the constructor and handed to CompraServico.
        /// </summary>
        private readonly IRepositorioBase _repositorioBase;
        /// <summary>
        /// The _codigo* text fields hold what the user sees in each filter box. After a lookup,
        /// that text is a description, name or launch code, not the chosen code itself. The codes
        /// that actually filter the search live in _filtros.
        /// </summary>
        private string _codigoTabelaPreco;
        private string _codigoMaterial;
        private string _codigoSubGrupo;
        private string _codigoGrupo;
        private string _codigoMarca;
        private string _codigoClassificacao;
        private string _codigoTipo;
        private string _codigoFornecedorPrincipal;
        private string _codigoNotaFiscal;
        private string _codigoOutrasNotas;
        private string _ncm;
        private string _produtoContendo;
        public ObservableCollection<string> Items { get; set; }

        /// <summary>
        /// Rows returned by Buscar. Their Selecionado flags decide what Gravar inserts and what
        /// Validar accepts.
        /// </summary>
        private BindableCollection<DadosTabelaPrecoMaterial> _tabelaPrecoMaterialPesquisados = new BindableCollection<DadosTabelaPrecoMaterial>();
        /// <summary>
        /// The suggestion lists bound to the autocomplete boxes. The Obter* methods clear and
        /// refill these same instances rather than replacing them, so the view keeps observing one
        /// collection.
        /// </summary>
        private BindableCollection<Material> _materiais = new BindableCollection<Material>();
        private BindableCollection<MaterialSubgrupo> _subGrupos = new BindableCollection<MaterialSubgrupo>();
        private BindableCollection<Grupo> _grupos = new BindableCollection<Grupo>();
        private BindableCollection<MaterialMarca> _materialMarcas = new BindableCollection<MaterialMarca>();
        private BindableCollection<MaterialClassificacao> _materialClassificacoes = new BindableCollection<MaterialClassificacao>();
        private BindableCollection<MaterialTipo> _materialTipos = new BindableCollection<MaterialTipo>();
        private BindableCollection<Entidade> _entidades = new BindableCollection<Entidade>();
        /// <summary>
        /// Written with its full namespace so the entity type is not confused with the TabelaPreco
        /// namespace this class lives in.
        /// </summary>
        private BindableCollection<BD.Tabelas.Estoque.TabelaPreco.TabelaPreco> _tabelaPrecos = new BindableCollection<BD.Tabelas.Estoque.TabelaPreco.TabelaPreco>();
        private BindableCollection<DadosNotaFiscal> _outrasNotas = new BindableCollection<DadosNotaFiscal>();
        private BindableCollection<DadosNotaFiscal> _notasFiscais = new BindableCollection<DadosNotaFiscal>();
        /// <summary>
        /// One filter object shared by every input path and passed whole to
        /// BuscarTabelaPrecoMateriais. It is readonly, so only its members change. CodigoEmpresa
        /// and CodigoFilial are set once in the constructor.
        /// </summary>
        private readonly FiltrosMaterialTabelaPreco _filtros = new FiltrosMaterialTabelaPreco();
        private bool _selecionarTodos;
        /// <summary>
        /// Read by Buscar. When true, a purchase note code above 0 must already be in _filtros, and
        /// each result row gets a markup value.
        /// </summary>
        private bool _markup;
        private bool _cadastroProduto;
        /// <summary>
        /// Starts false in the constructor and becomes true after a markup search.
        /// </summary>
        private bool _verCodigoItem;

        public ICommand AtalhoFecharTela => _atalhoFecharTela;

        /// <summary>
        /// Setting the text notifies the view and runs DadosTabelaPreco. Every assignment therefore
        /// either refreshes suggestions or clears the chosen table codes, including the assignments
        /// made by VerificarTabelaPreco, PesquisarTabelasPrecos and Limpar.
        /// </summary>
        public string CodigoTabelaPreco
        {
            get { return _codigoTabelaPreco; }
            set
            {
                _codigoTabelaPreco = value;
                NotifyOfPropertyChange(() => CodigoTabelaPreco);
                DadosTabelaPreco(value);
            }
        }

        /// <summary>
        /// Same pattern for materials. Empty text clears CodigosProdutos; any other text refills
        /// Materiais without touching the chosen codes.
        /// </summary>
        public string CodigoMaterial
        {
            get { return _codigoMaterial; }
            set
            {
                _codigoMaterial = value;
                NotifyOfPropertyChange(() => CodigoMaterial);
                DadosMateriais(value);
            }
        }

        /// <summary>
        /// Subgroup box; empty text clears CodigosSubGrupos through DadosSubGrupo.
        /// </summary>
        public string CodigoSubGrupo
        {
            get { return _codigoSubGrupo; }
            set
            {
                _codigoSubGrupo = value;
                NotifyOfPropertyChange(() => CodigoSubGrupo);
                DadosSubGrupo(value);
            }
        }

        /// <summary>
        /// Group box; empty text clears CodigosGrupos through DadosGrupo.
        /// </summary>
        public string CodigoGrupo
        {
            get { return _codigoGrupo; }
            set
            {
                _codigoGrupo = value;
                NotifyOfPropertyChange(() => CodigoGrupo);
                DadosGrupo(value);
            }
        }

        /// <summary>
        /// Brand box; empty text clears CodigosMarcas through DadosMarca.
        /// </summary>
        public string CodigoMarca
        {
            get { return _codigoMarca; }
            set
            {
                _codigoMarca = value;
                NotifyOfPropertyChange(() => CodigoMarca);
                DadosMarca(value);
            }
        }

        /// <summary>
        /// Classification box; empty text clears CodigosClassificacoes through DadosClassificacao.
        /// </summary>
        public string CodigoClassificacao
        {
            get { return _codigoClassificacao; }
            set
            {
                _codigoClassificacao = value;
                NotifyOfPropertyChange(() => CodigoClassificacao);
                DadosClassificacao(value);
            }
        }

        /// <summary>
        /// Type box; empty text clears CodigosTipos through DadosTipo.
        /// </summary>
        public string CodigoTipo
        {
            get { return _codigoTipo; }
            set
            {
                _codigoTipo = value;
                NotifyOfPropertyChange(() => CodigoTipo);
                DadosTipo(value);
            }
        }

        /// <summary>
        /// After a lookup this holds an entity's NomeFantasia, not a code. Empty text clears
        /// CodigosFornecedoresPrincipais.
        /// </summary>
        public string CodigoFornecedorPrincipal
        {
            get { return _codigoFornecedorPrincipal; }
            set
            {
                _codigoFornecedorPrincipal = value;
                NotifyOfPropertyChange(() => CodigoFornecedorPrincipal);
                DadosEntidade(value);
            }
        }

        /// <summary>
        /// The NCM text is copied straight into _filtros.CodigoNcm, with no lookup and no
        /// suggestion list, unlike the other text filters.
        /// </summary>
        public string Ncm
        {
            get { return _ncm; }
            set
            {
                _ncm = value;
                NotifyOfPropertyChange(() => Ncm);
                _filtros.CodigoNcm = value;
            }
        }

        public string ProdutoContendo
        {
            get { return _produtoContendo; }
            set
            {
                _produtoContendo = value;
                NotifyOfPropertyChange(() => ProdutoContendo);
            }
        }

        /// <summary>
        /// Shows the integer start of the product-code range as text. The getter turns both 0 and
        /// null into an empty box through TratarZeroDefault.
        /// </summary>
        public string CodigoMaterialInicial
        {
            get { return TratarZeroDefault(_filtros.CodigoProdutoInicial); }
            set
            {
                // Conversion runs before the empty check. For "A-120" only the digits survive and
                // 120 is stored. For "" ConverterParaInteiro yields 0, which the check below turns
                // into null.
                _filtros.CodigoProdutoInicial = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => CodigoMaterialInicial);

                // Clearing the box stores null, while typing "0" stores 0. Both show as an empty
                // box, but they reach _filtros as different values.
                if (string.IsNullOrEmpty(value)) _filtros.CodigoProdutoInicial = null;
            }
        }

        /// <summary>
        /// Mirror of CodigoMaterialInicial for the upper bound: "" stores null, "0" stores 0, "B77"
        /// stores 77.
        /// </summary>
        public string CodigoMaterialFinal
        {
            get { return TratarZeroDefault(_filtros.CodigoProdutoFinal); }
            set
            {
                _filtros.CodigoProdutoFinal = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => CodigoMaterialFinal);

                if (string.IsNullOrEmpty(value)) _filtros.CodigoProdutoFinal = null;
            }
        }

        /// <summary>
        /// Bound to a select-all box. Changing it sets Selecionado on every row currently in the
        /// results, in either direction.
        /// </summary>
        public bool SelecionarTodos
        {
            get { return _selecionarTodos; }
            set
            {
                _selecionarTodos = value;
                NotifyOfPropertyChange(() => SelecionarTodos);
                MarcarDesmacarTodos(value);
            }
        }

        /// <summary>
        /// Only stored here; Buscar reads the backing field to decide whether a note is required
        /// and markup computed.
        /// </summary>
        public bool Markup
        {
            get { return _markup; }
            set
            {
                _markup = value;
                NotifyOfPropertyChange(() => Markup);
            }
        }

        public bool CadastroProduto
        {
            get { return _cadastroProduto; }
            set
            {
                _cadastroProduto = value;
                NotifyOfPropertyChange(() => CadastroProduto);
            }
        }

        public bool VerCodigoItem
        {
            get { return _verCodigoItem; }
            set
            {
                _verCodigoItem = value;
                NotifyOfPropertyChange(() => VerCodigoItem);
            }
        }

        /// <summary>
        /// Holds the chosen note's CodigoLancamento as text. The number that Buscar's markup check
        /// reads is _filtros.CodigoNotaFiscal, set by the pick, lookup and dialog paths.
        /// </summary>
        public string CodigoNotaFiscal
        {
            get { return _codigoNotaFiscal; }
            set
            {
                _codigoNotaFiscal = value;
                NotifyOfPropertyChange(() => CodigoNotaFiscal);
                DadosNotasFiscais(value);
            }
        }

        /// <summary>
        /// Same arrangement as CodigoNotaFiscal, backed by _filtros.CodigoOutrasNotas.
        /// </summary>
        public string CodigoOutrasNotas
        {
            get { return _codigoOutrasNotas; }
            set
            {
                _codigoOutrasNotas = value;
                NotifyOfPropertyChange(() => CodigoOutrasNotas);
                DadosOutrasNotas(value);
            }
        }

        /// <summary>
        /// Bound to the results grid. Buscar and Limpar clear and refill the existing instance
        /// instead of going through this setter.
        /// </summary>
        public BindableCollection<DadosTabelaPrecoMaterial> MateriaisPesquisados
        {
            get { return _tabelaPrecoMaterialPesquisados; }
            set
            {
                _tabelaPrecoMaterialPesquisados = value;
                NotifyOfPropertyChange(() => MateriaisPesquisados);
            }
        }

        public BindableCollection<Material> Materiais
        {
            get { return _materiais; }
            set
            {
                _materiais = value;
                NotifyOfPropertyChange(() => Materiais);
            }
        }

        public BindableCollection<MaterialSubgrupo> MaterialSubGrupos
        {
            get { return _subGrupos; }
            set
            {
                _subGrupos = value;
                NotifyOfPropertyChange(() => MaterialSubGrupos);
            }
        }

        public BindableCollection<Grupo> Grupos
        {
            get { return _grupos; }
            set
            {
                _grupos = value;
                NotifyOfPropertyChange(() => Grupos);
            }
        }

        public BindableCollection<MaterialMarca> MaterialMarcas
        {
            get { return _materialMarcas; }
            set
            {
                _materialMarcas = value;
                NotifyOfPropertyChange(() => MaterialMarcas);
            }
        }

        public BindableCollection<MaterialClassificacao> MaterialClassificacoes
        {
            get { return _materialClassificacoes; }
            set
            {
                _materialClassificacoes = value;
                NotifyOfPropertyChange(() => MaterialClassificacoes);
            }
        }

        public BindableCollection<MaterialTipo> MaterialTipos
        {
            get { return _materialTipos; }
            set
            {
                _materialTipos = value;
                NotifyOfPropertyChange(() => MaterialTipos);
            }
        }

        public BindableCollection<Entidade> Entidades
        {
            get { return _entidades; }
            set
            {
                _entidades = value;
                NotifyOfPropertyChange(() => Entidades);
            }
        }

        public BindableCollection<BD.Tabelas.Estoque.TabelaPreco.TabelaPreco> TabelaPrecos
        {
            get { return _tabelaPrecos; }
            set
            {
                _tabelaPrecos = value;
                NotifyOfPropertyChange(() => TabelaPrecos);
            }
        }

        public BindableCollection<DadosNotaFiscal> OutrasNotas
        {
            get { return _outrasNotas; }
            set
            {
                _outrasNotas = value;
                NotifyOfPropertyChange(() => OutrasNotas);
            }
        }

        public BindableCollection<DadosNotaFiscal> NotasFiscais
        {
            get { return _notasFiscais; }
            set
            {
                _notasFiscais = value;
                NotifyOfPropertyChange(() => NotasFiscais);
            }
        }
        /// <summary>
        /// Creates its own service and repository instances over the given context. CompraServico
        /// receives that same context plus empresa and filial, so markup is calculated in the scope
        /// of the screen.
        /// </summary>
        public TabelaPrecoViewModel(BancoContexto bancoContexto, int codigoEmpresa, int codigoFilial)
        {
            // The scope is stored before anything else. ObterTabelaPrecos, the note lookups and
            // the table and note dialogs all read these two fields back from _filtros.
            _filtros.CodigoEmpresa = codigoEmpresa;
            _filtros.CodigoFilial = codigoFilial;
            _repositorioBase = RepositorioBaseEmpresarial.ObterInstancia;
            _buscaMaterialServico = new BuscaMaterialServico(bancoContexto);
            _repositorioEntidade = new EntidadeRepositorio();
            _faturamentoRepositorio = new FaturamentoRepositorio();
            _tabelaPrecoServico = new BuscaTabelaPrecoServico(bancoContexto);
            _compraServico = new CompraServico(_repositorioBase, bancoContexto, codigoEmpresa, codigoFilial);
            // Set through the properties rather than the fields, so the view is notified of these
            // starting values.
            VerCodigoItem = false;
            CadastroProduto = true;
            CriarAtalhos();
        }

        /// <summary>
        /// Wraps FecharTelaEsc in a command so a key binding can close the screen. The command
        /// parameter is ignored.
        /// </summary>
        private void CriarAtalhos()
        {
            _atalhoFecharTela = new RelayCommand(param =>
            {
                FecharTelaEsc();
            });
        }

        /// <summary>
        /// Every Dados* method follows one rule: empty or null text clears the related code filter,
        /// and any other text only refreshes the suggestions. For example, typing "ac" lists
        /// matching groups but adds no group code until one is picked or looked up.
        /// </summary>
        private void DadosGrupo(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosGrupos.Clear();
                return;
            }

            ObterGrupos(descricao);
        }

        private void DadosSubGrupo(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosSubGrupos.Clear();
                return;
            }

            ObterSubGrupos(descricao);
        }

        private void DadosMarca(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosMarcas.Clear();
                return;
            }

            ObterMarcas(descricao);
        }

        private void DadosClassificacao(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosClassificacoes.Clear();
                return;
            }

            ObterClassificacoes(descricao);
        }

        private void DadosTipo(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosTipos.Clear();
                return;
            }

            ObterTipos(descricao);
        }

        private void DadosEntidade(string nome)
        {
            if (string.IsNullOrEmpty(nome))
            {
                _filtros.CodigosFornecedoresPrincipais.Clear();
                return;
            }

            ObterEntidades(nome);
        }

        /// <summary>
        /// Same rule for price tables. These codes are the insert targets of Gravar as well as a
        /// filter.
        /// </summary>
        private void DadosTabelaPreco(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                // The null-conditional is needed here because PesquisarTabelasPrecos assigns null
                // to CodigosTabelasPrecos when its dialog returns nothing.
                _filtros.CodigosTabelasPrecos?.Clear();
                return;
            }

            ObterTabelaPrecos(descricao);
        }

        private void DadosMateriais(string descricao)
        {
            if (string.IsNullOrEmpty(descricao))
            {
                _filtros.CodigosProdutos.Clear();
                return;
            }

            ObterMateriais(descricao);
        }

        /// <summary>
        /// Note filters hold one code rather than a list, so empty text resets the code to 0.
        /// </summary>
        private void DadosOutrasNotas(string filtro)
        {
            if (string.IsNullOrEmpty(filtro))
            {
                _filtros.CodigoOutrasNotas = 0;
                return;
            }

            ObterOutrasNotas(filtro);
        }

        /// <summary>
        /// 0 is the value Buscar reads as "no purchase note" when Markup is on.
        /// </summary>
        private void DadosNotasFiscais(string filtro)
        {
            if (string.IsNullOrEmpty(filtro))
            {
                _filtros.CodigoNotaFiscal = 0;
                return;
            }

            ObterNotasFiscais(filtro);
        }

        /// <summary>
        /// Reloads the full material list from the service on every call and filters it in memory.
        /// A material matches when its lower-cased description contains the lower-cased text, or
        /// when its code written as digits contains the text. For example, "12" matches codes 12,
        /// 112 and 1203. The else branch keeps only codes above 0 when the text is empty. At most
        /// the first 50 matches become suggestions.
        /// </summary>
        private void ObterMateriais(string descricao)
        {
            _materiais.Clear();

            _buscaMaterialServico.BuscarMateriais()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).Take(50).ToList()
                .ForEach(x => _materiais.Add(x));
        }

        /// <summary>
        /// Same matching as ObterMateriais for subgroups, but with no 50-item cap, so every match
        /// is listed. Groups, brands, classifications and types below work the same way over their
        /// own service lists.
        /// </summary>
        private void ObterSubGrupos(string descricao = "")
        {
            _subGrupos.Clear();

            _buscaMaterialServico.BuscarMateriaisSubgrupos()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                 .ForEach(x => _subGrupos.Add(x));
        }

        private void ObterGrupos(string descricao = "")
        {
            _grupos.Clear();

            _buscaMaterialServico.BuscarMateriaisGrupos()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                  .ForEach(x => _grupos.Add(x));
        }

        private void ObterMarcas(string descricao = "")
        {
            _materialMarcas.Clear();

            _buscaMaterialServico.BuscarMateriaisMarcas()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                   .ForEach(x => _materialMarcas.Add(x));
        }

        private void ObterClassificacoes(string descricao = "")
        {
            _materialClassificacoes.Clear();

            _buscaMaterialServico.BuscarMateriaisClassificacoes()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                    .ForEach(x => _materialClassificacoes.Add(x));
        }

        private void ObterTipos(string descricao = "")
        {
            _materialTipos.Clear();

            _buscaMaterialServico.BuscarMateriaisTipos()
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.Descricao.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                      .ForEach(x => _materialTipos.Add(x));
        }

        /// <summary>
        /// Matches entities on NomeFantasia or code, and caps the suggestions at 50 like materials.
        /// </summary>
        private void ObterEntidades(string filtro = "")
        {
            _entidades.Clear();

            _repositorioEntidade.ObterFornecedores()
                .Where(x => { if (!string.IsNullOrEmpty(filtro)) return x.NomeFantasia.ToLower().Contains(filtro.ToLower()) || x.Codigo.ToString().Contains(filtro); else return x.Codigo > 0; }).Take(50).ToList()
                    .ForEach(x => _entidades.Add(x));
        }

        /// <summary>
        /// Only the tables of the current empresa/filial are searched, matching on
        /// DescricaoTabelaPreco or the code, with no cap.
        /// </summary>
        private void ObterTabelaPrecos(string descricao = "")
        {
            _tabelaPrecos.Clear();

            _tabelaPrecoServico.BuscarTabelasPreco(_filtros.CodigoEmpresa, _filtros.CodigoFilial)
                .Where(x => { if (!string.IsNullOrEmpty(descricao)) return x.DescricaoTabelaPreco.ToLower().Contains(descricao.ToLower()) || x.Codigo.ToString().Contains(descricao); else return x.Codigo > 0; }).ToList()
                        .ForEach(x => _tabelaPrecos.Add(x));
        }

        /// <summary>
        /// Matching is left to the repository through the filtro argument. The first 50 results it
        /// returns are kept, in the repository's order.
        /// </summary>
        private void ObterOutrasNotas(string filtro = "")
        {
            _outrasNotas.Clear();

            _faturamentoRepositorio.ObterOutrasNotas(_filtros.CodigoEmpresa, _filtros.CodigoFilial, filtro).Take(50).ToList()
                .ForEach(x => _outrasNotas.Add(x));
        }

        /// <summary>
        /// Unlike ObterOutrasNotas, the repository results are sorted by CodigoLancamento before
        /// the cap.
        /// </summary>
        private void ObterNotasFiscais(string filtro = "")
        {
            _notasFiscais.Clear();

            // Ascending sort then Take(50): the 50 lowest launch codes among the repository's
            // matches are shown.
            _faturamentoRepositorio.ObterNotasFiscais(_filtros.CodigoEmpresa, _filtros.CodigoFilial, filtro).OrderBy(x => x.CodigoLancamento).Take(50).ToList()
                     .ForEach(x => _notasFiscais.Add(x));
        }

        /// <summary>
        /// Shows the generic search dialog over the given items and columns, and returns what the
        /// user chose. When the dialog reports a double click, the single item from
        /// BuscarItemSelecionado is returned; otherwise the checked items come from
        /// BuscarItensSelecionados. The Pesquisar* callers treat a null result as no choice.
        /// </summary>
        private List<T> EfetuarPesquisa<T>(List<ColunaGenerica> dadosColunas, List<T> itens, string titulo, string modoSelecao = "Extended", string filtroPrincipal = "") where T : new()
        {
            // filtroPrincipal goes to the dialog's constructor. The multi-choice callers pass
            // "Codigo"; the note dialogs leave it empty.
            var viewModel = new TelaPesquisaViewModel(filtroPrincipal);

            viewModel.TituloJanela = titulo;
            // Callers pass "Extended" for their multi-choice lists and "Single" for the two note
            // dialogs, which then keep only the first item.
            viewModel.ModoSelecao = modoSelecao;
            viewModel.AdicionarRegistros(dadosColunas, itens);

            // ShowDialog blocks until the dialog closes, so the selection below is read only after
            // the user has finished.
            new WindowManager().ShowDialog(viewModel);

            if (viewModel.DuploClick) return viewModel.BuscarItemSelecionado<T>();
            else return viewModel.BuscarItensSelecionados<T>();
        }

        /// <summary>
        /// Removes every non-digit character, then parses what is left. When nothing is left, "0"
        /// is parsed instead. So "R$ 1.250" gives 1250 and "abc" gives 0. A run of digits beyond
        /// the Int32 range makes Int32.Parse throw OverflowException.
        /// </summary>
        private int ConverterParaInteiro(string value)
        {
            return Int32.Parse(Regex.Replace(value, "[^\\d]", "") == "" ? "0" : Regex.Replace(value, "[^\\d]", ""));
        }

        /// <summary>
        /// Shows 0 as an empty box. A null int? gives "" as well, because Nullable ToString returns
        /// an empty string when there is no value. So 15 becomes "15", and both 0 and null become
        /// "".
        /// </summary>
        private string TratarZeroDefault(int? valor)
        {
            return valor == 0 ? "" : valor.ToString();
        }

        /// <summary>
        /// Checks or unchecks every result row. ToList takes a snapshot so List.ForEach can be used
        /// while the rows are changed in place.
        /// </summary>
        private void MarcarDesmacarTodos(bool valor)
        {
            MateriaisPesquisados.ToList().ForEach(x => x.Selecionado = valor);

            // Refresh raises a reset on the bound collection so the grid redraws every row after
            // the flags change.
            MateriaisPesquisados.Refresh();
            // Keeps the collection raising change events afterwards, then announces the property
            // itself again.
            MateriaisPesquisados.IsNotifying = true;
            NotifyOfPropertyChange(() => MateriaisPesquisados);
        }

        /// <summary>
        /// Both checks always run, so when nothing is checked and no table is chosen the user sees
        /// both messages before Gravar stops.
        /// </summary>
        private bool Validar()
        {
            var valido = true;

            // Needs at least one result row with Selecionado set. An empty grid and a grid with
            // nothing checked both fail.
            if (_tabelaPrecoMaterialPesquisados == null || _tabelaPrecoMaterialPesquisados.Count == 0 || _tabelaPrecoMaterialPesquisados.Where(x => x.Selecionado).ToList().Count == 0)
            {
                Notificador.ObterInstancia.ShowInformation("Selecione um ou mais Produtos!");
                valido = false;
            }

            // A null table list counts as none chosen. It becomes null when PesquisarTabelasPrecos
            // gets no result.
            if (_filtros.CodigosTabelasPrecos == null || _filtros.CodigosTabelasPrecos.Count == 0)
            {
                Notificador.ObterInstancia.ShowInformation("Informe uma ou mais Tabelas de Preços!");
                valido = false;
            }

            return valido;
        }

        #region Buscar Materiais
        /// <summary>
        /// Runs when an item is picked in the material autocomplete; the cast expects the box's
        /// items to be Material. Each pick appends one more code, so picking three materials in
        /// turn gives three codes.
        /// </summary>
        public void SelecionarMaterial(ActionExecutionContext context)
        {
            var selectedItem = (Material)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosProdutos.Add(selectedItem.Codigo);
        }

        /// <summary>
        /// Handles key presses in the material box; only Return and Tab act. Digit-only text such
        /// as "205" is treated as a code and resolved by VerificarMaterial. Empty text clears
        /// CodigosProdutos. Mixed text such as "20a" does nothing here. Any exception raised in the
        /// handler is shown as an error toast with its message, for example from the casts, or from
        /// Int32.Parse on digits beyond the Int32 range.
        /// </summary>
        public void BuscarMaterialCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarMaterial(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosProdutos.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves a typed code against the full material list. On success the code is appended
        /// and the box text becomes the description, whose setter refreshes the suggestions. On
        /// failure a warning is shown and the text is set to null; DadosMateriais then clears
        /// CodigosProdutos, so an unknown code also drops materials chosen earlier.
        /// </summary>
        protected void VerificarMaterial(int? codigoMaterial)
        {
            if (codigoMaterial == null) return;

            // Exact code match, so "205" finds only material 205, unlike the substring matching of
            // the suggestions.
            var Material = _buscaMaterialServico.BuscarMateriais().FirstOrDefault(x => x.Codigo == codigoMaterial);

            if (Material != null) _filtros.CodigosProdutos.Add(Material.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Usuario Inexistente!");

            CodigoMaterial = Material?.Descricao;
            NotifyOfPropertyChange(() => CodigoMaterial);
        }

        #endregion

        #region Buscar SubGrupos
        /// <summary>
        /// Appends the picked subgroup's code; repeated picks accumulate.
        /// </summary>
        public void SelecionarSubGrupo(ActionExecutionContext context)
        {
            var selectedItem = (MaterialSubgrupo)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosSubGrupos.Add(selectedItem.Codigo);
        }

        /// <summary>
        /// Same Return/Tab handling as BuscarMaterialCodigo, resolved through VerificarSubGrupo,
        /// with empty text clearing CodigosSubGrupos.
        /// </summary>
        public void BuscarSubGrupoCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarSubGrupo(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosSubGrupos.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Same outcome rules as VerificarMaterial. A found subgroup appends its code and shows its
        /// description. A missing one warns, and through the null text clears all subgroup codes.
        /// </summary>
        protected void VerificarSubGrupo(int? codigo)
        {
            if (codigo == null) return;

            var subgrupo = _buscaMaterialServico.BuscarMateriaisSubgrupos().FirstOrDefault(x => x.Codigo == codigo);

            if (subgrupo != null) _filtros.CodigosSubGrupos.Add(subgrupo.Codigo);
            else Notificador.ObterInstancia.ShowWarning("SubGrupo Inexistente!");

            CodigoSubGrupo = subgrupo?.Descricao;
            NotifyOfPropertyChange(() => CodigoSubGrupo);
        }

        #endregion

        #region Buscar Grupos
        /// <summary>
        /// Appends the picked group's code; repeated picks accumulate.
        /// </summary>
        public void SelecionarGrupo(ActionExecutionContext context)
        {
            var selectedItem = (Grupo)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosGrupos.Add(selectedItem.Codigo);
        }

        public void BuscarGrupoCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarGrupo(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosGrupos.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Exact code match against all groups. Success appends and shows the description; failure
        /// warns and clears CodigosGrupos through the null text.
        /// </summary>
        protected void VerificarGrupo(int? codigo)
        {
            if (codigo == null) return;

            var grupo = _buscaMaterialServico.BuscarMateriaisGrupos().FirstOrDefault(x => x.Codigo == codigo);

            if (grupo != null) _filtros.CodigosGrupos.Add(grupo.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Grupo Inexistente!");

            CodigoGrupo = grupo?.Descricao;
            NotifyOfPropertyChange(() => CodigoGrupo);
        }

        #endregion

        #region Buscar Marcas
        /// <summary>
        /// Appends the picked brand's code; repeated picks accumulate.
        /// </summary>
        public void SelecionarMarca(ActionExecutionContext context)
        {
            var selectedItem = (MaterialMarca)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosMarcas.Add(selectedItem.Codigo);
        }

        public void BuscarMarcaCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarMarca(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosMarcas.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup for brands, using Where plus FirstOrDefault, which picks the same first
        /// match as the FirstOrDefault overload with a predicate.
        /// </summary>
        protected void VerificarMarca(int? codigo)
        {
            if (codigo == null) return;

            var marca = _buscaMaterialServico.BuscarMateriaisMarcas().Where(x => x.Codigo == codigo).FirstOrDefault();

            if (marca != null) _filtros.CodigosMarcas.Add(marca.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Marca Inexistente!");

            CodigoMarca = marca?.Descricao;
            NotifyOfPropertyChange(() => CodigoMarca);
        }
        #endregion

        #region Buscar Classificacoes
        /// <summary>
        /// Appends the picked classification's code; repeated picks accumulate.
        /// </summary>
        public void SelecionarClassificacao(ActionExecutionContext context)
        {
            var selectedItem = (MaterialClassificacao)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosClassificacoes.Add(selectedItem.Codigo);
        }

        public void BuscarClassificacaoCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarClassificacao(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosClassificacoes.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Exact code match against all classifications. Failure warns and clears
        /// CodigosClassificacoes by writing null text.
        /// </summary>
        protected void VerificarClassificacao(int? codigo)
        {
            if (codigo == null) return;

            var classificacao = _buscaMaterialServico.BuscarMateriaisClassificacoes().Where(x => x.Codigo == codigo).FirstOrDefault();

            if (classificacao != null) _filtros.CodigosClassificacoes.Add(classificacao.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Classificação Inexistente!");

            CodigoClassificacao = classificacao?.Descricao;
            NotifyOfPropertyChange(() => CodigoClassificacao);
        }
        #endregion

        #region Buscar Tipos
        /// <summary>
        /// Appends the picked type's code; repeated picks accumulate.
        /// </summary>
        public void SelecionarTipo(ActionExecutionContext context)
        {
            var selectedItem = (MaterialTipo)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosTipos.Add(selectedItem.Codigo);
        }

        public void BuscarTipoCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarTipo(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosTipos.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Exact code match against all types, with the same success and failure effects as the
        /// other Verificar methods.
        /// </summary>
        protected void VerificarTipo(int? codigo)
        {
            if (codigo == null) return;

            var tipo = _buscaMaterialServico.BuscarMateriaisTipos().FirstOrDefault(x => x.Codigo == codigo);

            if (tipo != null) _filtros.CodigosTipos.Add(tipo.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Tipo Inexistente!");

            CodigoTipo = tipo?.Descricao;
            NotifyOfPropertyChange(() => CodigoTipo);
        }
        #endregion

        #region Buscar Entidades
        /// <summary>
        /// Entity picks store the entity's Codigo, while the box shows NomeFantasia.
        /// </summary>
        public void SelecionarEntidade(ActionExecutionContext context)
        {
            var selectedItem = (Entidade)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosFornecedoresPrincipais.Add(selectedItem.Codigo);
        }

        public void BuscarEntidadeCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarEntidade(Int32.Parse(selectedItem));
                            return;
                        }

                    // Uses a null-conditional clear, since PesquisarFornecedores can leave this
                    // list null.
                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosFornecedoresPrincipais?.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Looks the code up among the ObterFornecedores results. Success appends the code and
        /// shows NomeFantasia; failure warns and clears the entity codes through the null text.
        /// </summary>
        protected void VerificarEntidade(int? codigo)
        {
            if (codigo == null) return;

            var entidade = _repositorioEntidade.ObterFornecedores().Where(x => x.Codigo == codigo).FirstOrDefault();

            if (entidade != null) _filtros.CodigosFornecedoresPrincipais.Add(entidade.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Entidade Inexistente!");

            CodigoFornecedorPrincipal = entidade?.NomeFantasia;
            NotifyOfPropertyChange(() => CodigoFornecedorPrincipal);
        }
        #endregion

        #region Buscar TabelasPreco
        /// <summary>
        /// Picked tables accumulate here; each one becomes a target of every insert made by Gravar.
        /// </summary>
        public void SelecionarTabelaPreco(ActionExecutionContext context)
        {
            var selectedItem = (BD.Tabelas.Estoque.TabelaPreco.TabelaPreco)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigosTabelasPrecos.Add(selectedItem.Codigo);
        }

        public void BuscarTabelaPrecoCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarTabelaPreco(Int32.Parse(selectedItem));
                            return;
                        }

                    // Uses a null-conditional clear, since PesquisarTabelasPrecos can leave this
                    // list null.
                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigosTabelasPrecos?.Clear();
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Searches only the current empresa/filial tables. On success the box shows
        /// DescricaoTabelaPreco, and the setter refreshes the suggestions with it.
        /// </summary>
        protected void VerificarTabelaPreco(int? codigo)
        {
            if (codigo == null) return;

            var marca = _tabelaPrecoServico.BuscarTabelasPreco(_filtros.CodigoEmpresa, _filtros.CodigoFilial).Where(x => x.Codigo == codigo).FirstOrDefault();

            if (marca != null) _filtros.CodigosTabelasPrecos.Add(marca.Codigo);
            else Notificador.ObterInstancia.ShowWarning("Tabela de Preço Inexistente!");

            CodigoTabelaPreco = marca?.DescricaoTabelaPreco;
            NotifyOfPropertyChange(() => CodigoTabelaPreco);
        }
        #endregion

        #region Buscar Outras Notas
        /// <summary>
        /// A pick overwrites the single outras-notas code rather than appending, because this
        /// filter holds one value.
        /// </summary>
        public void SelecionarOutrasNotas(ActionExecutionContext context)
        {
            var selectedItem = (DadosNotaFiscal)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigoOutrasNotas = selectedItem.CodigoLancamento;
        }

        /// <summary>
        /// Same key handling as the list filters, but empty text resets CodigoOutrasNotas to 0
        /// instead of clearing a list.
        /// </summary>
        public void BuscarOutrasNotasCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarOutrasNotas(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigoOutrasNotas = 0;
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the whole list with an empty filter, then matches CodigoLancamento locally.
        /// </summary>
        protected void VerificarOutrasNotas(int? codigo)
        {
            if (codigo == null) return;

            var outrasNotas = _faturamentoRepositorio.ObterOutrasNotas(_filtros.CodigoEmpresa, _filtros.CodigoFilial, "").Where(x => x.CodigoLancamento == codigo).FirstOrDefault();

            if (outrasNotas != null) _filtros.CodigoOutrasNotas = outrasNotas.CodigoLancamento;
            else Notificador.ObterInstancia.ShowWarning("Nota Inexistente!");

            // The box text becomes the code itself. For code 87 the setter receives "87", and
            // DadosOutrasNotas refreshes the suggestions with that filter. On failure the null
            // text resets the code to 0.
            CodigoOutrasNotas = outrasNotas?.CodigoLancamento.ToString();
            NotifyOfPropertyChange(() => CodigoOutrasNotas);
        }
        #endregion

        #region Buscar notas fiscais
        /// <summary>
        /// Sets the purchase note that Buscar requires when Markup is on.
        /// </summary>
        public void SelecionarNotasFiscais(ActionExecutionContext context)
        {
            var selectedItem = (DadosNotaFiscal)((AutoCompleteTextBox)context.Source).ItemSelecionado;
            _filtros.CodigoNotaFiscal = selectedItem.CodigoLancamento;
        }

        public void BuscarNotasFiscaisCodigo(ActionExecutionContext context)
        {
            try
            {
                if ((context.EventArgs as KeyEventArgs).Key == Key.Return || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
                {
                    var selectedItem = ((AutoCompleteTextBox)context.Source).Text;

                    if (selectedItem != string.Empty)
                        if (!selectedItem.AsEnumerable().Any(x => !Char.IsDigit(x)))
                        {
                            VerificarNotasFiscais(Int32.Parse(selectedItem));
                            return;
                        }

                    if (string.IsNullOrEmpty(selectedItem)) _filtros.CodigoNotaFiscal = 0;
                }
            }
            catch (Exception ex)
            {
                Notificador.ObterInstancia.ShowError("Erro : " + ex.Message);
            }
        }

        /// <summary>
        /// Same lookup as VerificarOutrasNotas, against ObterNotasFiscais with an empty filter.
        /// </summary>
        protected void VerificarNotasFiscais(int? codigo)
        {
            if (codigo == null) return;

            var notaFiscal = _faturamentoRepositorio.ObterNotasFiscais(_filtros.CodigoEmpresa, _filtros.CodigoFilial, "").Where(x => x.CodigoLancamento == codigo).FirstOrDefault();

            // Only a found note leaves _filtros.CodigoNotaFiscal above 0. A missing one ends at 0
            // through the null text set below.
            if (notaFiscal != null) _filtros.CodigoNotaFiscal = notaFiscal.CodigoLancamento;
            else Notificador.ObterInstancia.ShowWarning("Nota Inexistente!");

            CodigoNotaFiscal = notaFiscal?.CodigoLancamento.ToString();
            NotifyOfPropertyChange(() => CodigoNotaFiscal);
        }
        #endregion

        #region Metodos Pesquisas Genericas

        /// <summary>
        /// Opens the multi-choice dialog over the full material list, with "Codigo" as
        /// filtroPrincipal.
        /// </summary>
        public void PesquisarProdutos()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "Material", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriais(), "Pesquisa de Produto", "Extended", "Codigo");

            // The text is set first. Its setter runs DadosMateriais: an empty or null result
            // clears CodigosProdutos, while chosen items give joined text such as "A;B", which is
            // then used to search suggestions.
            CodigoMaterial = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            // Assigned after the text, so this is the final state: the chosen codes replace
            // earlier ones, and a null result leaves CodigosProdutos null.
            _filtros.CodigosProdutos = itensSelecionados != null ? itensSelecionados.Select(x => x.Codigo).ToList() : null;
        }

        /// <summary>
        /// Same text-then-replace order as PesquisarProdutos, for subgroups; a null result leaves
        /// the list null.
        /// </summary>
        public void PesquisarSubGrupos()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "SubGrupo", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriaisSubgrupos(), "Pesquisa de Subgrupo", "Extended", "Codigo");

            CodigoSubGrupo = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            _filtros.CodigosSubGrupos = itensSelecionados != null ? itensSelecionados.Select(x => x.Codigo).ToList() : null;
        }

        /// <summary>
        /// Same text-then-replace order for groups; a null result leaves CodigosGrupos null.
        /// </summary>
        public void PesquisarGrupos()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "Grupo", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriaisGrupos(), "Pesquisa de Grupo", "Extended", "Codigo");

            CodigoGrupo = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            _filtros.CodigosGrupos = itensSelecionados != null ? itensSelecionados.Select(x => x.Codigo).ToList() : null;
        }

        /// <summary>
        /// Brand dialog over the full brand list.
        /// </summary>
        public void PesquisarMarcas()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "Marca", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriaisMarcas(), "Pesquisa de Marca", "Extended", "Codigo");

            // When the dialog returns null, this empty text clears CodigosMarcas through
            // DadosMarca. The guarded assignment below is skipped, but no brand codes remain.
            CodigoMarca = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            // As with products and groups, brands picked here replace the codes chosen before.
            if (itensSelecionados != null) _filtros.CodigosMarcas = itensSelecionados.Select(x => (int?)x.Codigo).ToList();
        }

        /// <summary>
        /// Classification dialog over the full classification list.
        /// </summary>
        public void PesquisarClassificacoes()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "Classificação", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriaisClassificacoes(), "Pesquisa de Classificação", "Extended", "Codigo");

            CodigoClassificacao = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            // Codes are cast to int? to build a nullable list for this filter. With a null result,
            // the list stays as the empty text above left it: cleared.
            if (itensSelecionados != null) _filtros.CodigosClassificacoes = itensSelecionados.Select(x => (int?)x.Codigo).ToList();
        }

        /// <summary>
        /// Type dialog; same guarded replace as brands and classifications.
        /// </summary>
        public void PesquisarTipos()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "Tipo", NomePropriedade = "Descricao", LaguraColuna = 0},
            }, _buscaMaterialServico.BuscarMateriaisTipos(), "Pesquisa de Tipo", "Extended", "Codigo");

            CodigoTipo = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.Descricao.ToString())) : string.Empty;

            if (itensSelecionados != null) _filtros.CodigosTipos = itensSelecionados.Select(x => (int?)x.Codigo).ToList();
        }

        /// <summary>
        /// Lists entities with CPF/CNPJ and NomeFantasia columns. The box shows the chosen
        /// NomeFantasia values joined with ";".
        /// </summary>
        public void PesquisarFornecedores()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 120},
                new ColunaGenerica {Cabecalho = "CPF/CNPJ", NomePropriedade = "NumeroCPFCNPJ", LaguraColuna = 200},
                new ColunaGenerica {Cabecalho = "Fornecedor", NomePropriedade = "NomeFantasia", LaguraColuna = 300},
            }, _repositorioEntidade.ObterFornecedores(), "Pesquisa de Fornecedor", "Extended", "Codigo");

            // Text first, code list after, as in PesquisarProdutos; a null result leaves
            // CodigosFornecedoresPrincipais null.
            CodigoFornecedorPrincipal = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.NomeFantasia.ToString())) : string.Empty;

            _filtros.CodigosFornecedoresPrincipais = itensSelecionados != null ? itensSelecionados.Select(x => x.Codigo).ToList() : null;
        }

        /// <summary>
        /// Single-choice dialog over all purchase notes of the current empresa/filial, with no
        /// filtroPrincipal.
        /// </summary>
        public void PesquisarNotasFiscais()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "Origem", NomePropriedade = "Origem", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Cod. Lançamento", NomePropriedade = "CodigoLancamento", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Nº Documento", NomePropriedade = "NumeroDocumento", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Emissão", NomePropriedade = "DataEmissao", LaguraColuna = 100, Formatacao = "d"},
                new ColunaGenerica {Cabecalho = "CPF/CNPJ", NomePropriedade = "NumeroCpfCnpj", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Fornecedor", NomePropriedade = "Nome", LaguraColuna = 600},

            }, _faturamentoRepositorio.ObterNotasFiscais(_filtros.CodigoEmpresa, _filtros.CodigoFilial, ""), "Pesquisa de Nota Fiscal", "Single");

            // The text becomes the chosen CodigoLancamento, and its setter refreshes the note
            // suggestions.
            CodigoNotaFiscal = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.CodigoLancamento.ToString())) : string.Empty;

            // Only the first chosen item counts. No choice stores 0, which Buscar then rejects
            // when Markup is on.
            _filtros.CodigoNotaFiscal = itensSelecionados != null && itensSelecionados.Count > 0 ? itensSelecionados[0].CodigoLancamento : 0;
        }

        /// <summary>
        /// Same single-choice flow for outras notas, ending in one code or 0.
        /// </summary>
        public void PesquisarOutrasNotas()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "Origem", NomePropriedade = "Origem", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Cod. Lançamento", NomePropriedade = "CodigoLancamento", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Nº Documento", NomePropriedade = "NumeroDocumento", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Emissão", NomePropriedade = "DataEmissao", LaguraColuna = 100, Formatacao = "d"},
                new ColunaGenerica {Cabecalho = "CPF/CNPJ", NomePropriedade = "NumeroCpfCnpj", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Fornecedor", NomePropriedade = "Nome", LaguraColuna = 600},

            }, _faturamentoRepositorio.ObterOutrasNotas(_filtros.CodigoEmpresa, _filtros.CodigoFilial, ""), "Pesquisa de Outras Notas", "Single");

            CodigoOutrasNotas = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.CodigoLancamento.ToString())) : string.Empty;

            _filtros.CodigoOutrasNotas = itensSelecionados != null && itensSelecionados.Count > 0 ? itensSelecionados[0].CodigoLancamento : 0;
        }

        /// <summary>
        /// Multi-choice dialog over the current empresa/filial tables. The chosen codes replace
        /// earlier targets for Gravar.
        /// </summary>
        public void PesquisarTabelasPrecos()
        {
            var itensSelecionados = EfetuarPesquisa(new List<ColunaGenerica>()
            {
                new ColunaGenerica {Cabecalho = "", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica {Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna = 150},
                new ColunaGenerica {Cabecalho = "Descrição", NomePropriedade = "DescricaoTabelaPreco", LaguraColuna = 300},

            }, _tabelaPrecoServico.BuscarTabelasPreco(_filtros.CodigoEmpresa, _filtros.CodigoFilial), "Pesquisa de Tabela de Preço", "Extended", "Codigo");

            CodigoTabelaPreco = itensSelecionados != null ? string.Join(";", itensSelecionados.Select(x => x.DescricaoTabelaPreco.ToString())) : string.Empty;

            // A null result sets the list to null, which Validar treats as no table chosen.
            _filtros.CodigosTabelasPrecos = itensSelecionados != null ? itensSelecionados.Select(x => x.Codigo).ToList() : null;
        }
        #endregion

        #region Metodos 

        /// <summary>
        /// Runs the material search with every filter in _filtros.
        /// </summary>
        public void Buscar()
        {
            // This check runs before the results are cleared, so a rejected markup search leaves
            // the previous rows on screen.
            if (_markup && _filtros.CodigoNotaFiscal == 0)
            {
                Notificador.ObterInstancia.ShowWarning("Informe uma nota de compra quando utilizar a opção Markup!");
                return;
            }

            // The bound collection is cleared and refilled, so the grid keeps the same instance.
            _tabelaPrecoMaterialPesquisados.Clear();

            _buscaMaterialServico.BuscarTabelaPrecoMateriais(_filtros)
                .ForEach(x => _tabelaPrecoMaterialPesquisados.Add(x));

            // For each row, CalcularMarkup receives the material code, the note code, the row's
            // item code and its origin. Its result becomes ValorCalculado, which Gravar later
            // writes as ValorUnitario.
            if (_markup && _filtros.CodigoNotaFiscal > 0)
            {
                // Inside this branch the comparison is always true, so VerCodigoItem becomes true
                // after a markup search.
                VerCodigoItem = _filtros.CodigoNotaFiscal > 0;

                _tabelaPrecoMaterialPesquisados.ToList().ForEach(x =>
                {
                    x.ValorCalculado = _compraServico.CalcularMarkup(x.CodigoMaterial, _filtros.CodigoNotaFiscal, x.CodigoItem, x.Origem);
                });
            }
        }

        /// <summary>
        /// Inserts one TabelaPrecoItem for each pair of checked row and chosen table: 2 checked
        /// rows and 3 tables give 6 inserts. Nothing is written unless Validar passes and the user
        /// answers Sim in the modal confirmation.
        /// </summary>
        public void Gravar()
        {
            if (!Validar()) return;

            var viewModel = new CaixaMensagemViewModel(400, 750, "Confirma Inserir Produtos nas Tabelas de Preços?", 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);

            new WindowManager().ShowDialog(viewModel);

            // Any answer other than Sim skips the inserts with no message.
            if (viewModel.Resposta == CaixaMensagemResposta.Sim)
            {
                try
                {
                    // CodigosTabelasPrecos is non-empty here, because Validar rejected null and
                    // empty lists.
                    _tabelaPrecoMaterialPesquisados.Where(x => x.Selecionado).ToList().ForEach(x =>
                    {
                        _filtros.CodigosTabelasPrecos.ForEach(codigoTabelaPreco =>
                        {
                            // CodigoItem is read from the service for every insert, plus one,
                            // instead of one number being reused per table. ValorUnitario takes
                            // the row's ValorCalculado from Buscar. ValorCusto and ValorBaseTabela
                            // both take the row's average cost. The user codes, margin,
                            // commission, minimum value and profit percentages are written as 0.
                            _tabelaPrecoServico.InserirTabelaPrecoItem(new TabelaPrecoItem
                            {
                                CodigoTabelaPreco = codigoTabelaPreco,
                                CodigoItem = _tabelaPrecoServico.ObterProximoCodigoItemTabelaPrecoItem(codigoTabelaPreco) + 1,
                                CodigoUsuario = 0,
                                CodigoUsuarioAtualizou = 0,
                                CodigoMaterial = x.CodigoMaterial,
                                DescricaoMaterial = x.DescricaoMaterial,
                                DescricaoUnidadeMedida = x.DescricaoUnidadeMedida,
                                DataCadastro = DateTime.Now,
                                DataAtualizacao = DateTime.Now,
                                ValorUnitario = x.ValorCalculado,
                                CodigoFormaPagamento = null,
                                ValorCusto = x.ValorCustoMedio,
                                ValorMargem = 0,
                                PercentualComissao = 0,
                                DescontoAdicional = null,
                                ValorBaseTabela = x.ValorCustoMedio,
                                DescontoPromocional = null,
                                ValorMinimo = 0,
                                PercentualLucroEstimado = 0,
                                PercentualLucroMinimoEstimado = 0
                            });
                        });
                    });

                    // Reached only when no insert threw. A throw stops the remaining inserts and
                    // shows the generic error below, without the exception's message.
                    Notificador.ObterInstancia.ShowSuccess("Produtos Inseridos com Sucesso!");
                }
                catch (Exception)
                {
                    Notificador.ObterInstancia.ShowError("Erro ao Inserir Produtos.");
                }
            }
        }

        /// <summary>
        /// Each empty assignment goes through its property setter. As a result, every code list is
        /// cleared, both note codes return to 0, both range bounds become null and CodigoNcm
        /// becomes empty.
        /// </summary>
        public void Limpar()
        {
            CodigoTabelaPreco = string.Empty;
            CodigoMaterial = string.Empty;
            CodigoSubGrupo = string.Empty;
            CodigoGrupo = string.Empty;
            CodigoMarca = string.Empty;
            CodigoClassificacao = string.Empty;
            CodigoTipo = string.Empty;
            CodigoFornecedorPrincipal = string.Empty;
            CodigoMaterialInicial = string.Empty;
            CodigoMaterialFinal = string.Empty;
            // Empty text resets CodigoNotaFiscal to 0, so a later markup search needs a note to be
            // chosen again.
            CodigoNotaFiscal = string.Empty;
            CodigoOutrasNotas = string.Empty;
            Ncm = string.Empty;

            // The result rows are cleared last, after the filters.
            _tabelaPrecoMaterialPesquisados.Clear();
        }


        /// <summary>
        /// Releases the notifier without closing the screen; FecharTelaEsc does both.
        /// </summary>
        public void FecharTela(ActionExecutionContext context)
        {
            Notificador.Dispose();
        }

        /// <summary>
        /// Disposes the notifier first, then asks the screen to close through TryClose.
        /// </summary>
        public void FecharTelaEsc()
        {
            Notificador.Dispose();
            TryClose(null);
        }
        #endregion
    }
}
