/*
 * Grants or revokes a third party's access to one field of an entity's data, kept as LgpdTerceiros
 * rows matched on entity code, third-party code and field name. PesquisarFornecedores opens a
 * multi-select search over the suppliers from EntidadeRepositorio and asks for confirmation. It
 * then calls GravarDadosTerceiros for each chosen code, using the entity and field given to the
 * constructor. GravarDadosTerceiros inserts only when no matching row exists, and
 * RevogarAcessoTerceiros deletes the matching row by its code. Both rethrow any failure as an
 * exception with a fixed message.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Design.ViewModels.Padrao.TelaPesquisaGenerica;
using ToastNotifications.Messages;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Negocios.LGPD;
using Entidade = Mivorio.Empresarial.BD.Tabelas.Entidade;
namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class TerceirosLgpdViewModel
    {
        private readonly int _codigoUsuario;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly RepositorioBase _repositorio;
        /// <summary>
        /// Overwritten with a fresh instance on each insert, so it only ever holds the row most
        /// recently written.
        /// </summary>
        private LgpdTerceiros _lgpdTerceiros;
        private readonly EntidadeRepositorio _repositorioEntidade;
        /// <summary>
        /// Codes picked in the last search; it becomes null when the search returns null, because
        /// of the null-conditional Select.
        /// </summary>
        private List<int> CodigosTerceiros = new List<int>();
        private Entidade _entidadeConsultada;
        private int _codigoEntidade;
        private int _codigoFornecedor;
        private string _campo;
        private readonly BuscarDadosLgpdServico _buscarDadosLgpdServico;

        public string Campo
        {
            get { return _campo; }
            set { _campo = value; }
        }

        public int CodigoFornecedor
        {
            get
            {
                return _codigoFornecedor;
            }

            set
            {
                _codigoFornecedor = value;
            }
        }

        public int CodigoEntidade
        {
            get
            {
                return _codigoEntidade;
            }

            set
            {
                _codigoEntidade = value;
            }
        }

        /// <summary>
        /// The entity code and field set here are the pair PesquisarFornecedores grants access to.
        /// The same repository also backs the new EntidadeRepositorio.
        /// </summary>
        public TerceirosLgpdViewModel(RepositorioBase repositorio, int codigoEmpresa, int codigoFilial, int codigoUsuario,int codigoEntidade, int codigoFornecedor, string campo)
        {
            _codigoUsuario = codigoUsuario;
            _repositorio = repositorio;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoEntidade = codigoEntidade;
            _codigoFornecedor = codigoFornecedor;
            _campo = campo;
            _lgpdTerceiros = new LgpdTerceiros();
            _entidadeConsultada = new Entidade();
            _repositorioEntidade = new EntidadeRepositorio(repositorio);
        }

        public void GravarDadosTerceiros(int codigoEntidade, string campo, int codigoTerceiro)
        {
            try
            {
                // Doubling single quotes keeps the field name inside one SQL string literal in the
                // filter, so O'Neil becomes O''Neil.
                var campoSeguro = campo?.Replace("'", "''");
                // Only rows with Codigo > 0 count, and the insert runs only when there are none.
                // Repeating a grant that already exists does nothing and raises no error.
                if (_repositorio.BuscarTodosPorQueryGerador<LgpdTerceiros>($" CD_ENTIDADE = {codigoEntidade} AND CD_TERCEIRO = {codigoTerceiro} AND DS_CAMPO = '{campoSeguro}'")
                .Count(t => t.Codigo > 0) < 1)
                {
                    _lgpdTerceiros = new LgpdTerceiros();
                    _lgpdTerceiros.CodigoEntidade = codigoEntidade;
                    _lgpdTerceiros.Campo = campo;
                    _lgpdTerceiros.CodigoTerceiro = codigoTerceiro;
                    _lgpdTerceiros.CodigoUsuario = _codigoUsuario;
                    _lgpdTerceiros.CodigoUsuarioAtualizou = _codigoUsuario;
                    _lgpdTerceiros.DataCadastro = DateTime.Now;
                    _lgpdTerceiros.DataAtualizacao = DateTime.Now;

                    _repositorio.InserirGerador(_lgpdTerceiros);
                }
            }
            catch (Exception)
            {

                // Any failure, the lookup included, surfaces with this message.
                // PesquisarFornecedores catches it, so the remaining codes are skipped while rows
                // already inserted stay.
                throw new Exception("Falha ao adicionar permissão a Terceiro");
            }
        }
        
        public void RevogarAcessoTerceiros(int codigoEntidade, string campo, int codigoTerceiro)
        {
            try
            {
                var campoSeguro = campo?.Replace("'", "''");
                if (_repositorio.BuscarTodosPorQueryGerador<LgpdTerceiros>($" CD_ENTIDADE = {codigoEntidade} AND CD_TERCEIRO = {codigoTerceiro} AND DS_CAMPO = '{campoSeguro}'")
                  .Count(t => t.Codigo > 0) > 0)
                {
                    // The matching row is fetched again only to read its Codigo. The delete is
                    // then sent with an entity holding just that code.
                    var terceiroRevogado = _repositorio.BuscarPorQueryGerador<LgpdTerceiros>($" CD_ENTIDADE = {codigoEntidade} AND CD_TERCEIRO = {codigoTerceiro} AND DS_CAMPO = '{campoSeguro}'");
                    _repositorio.ExcluirGerador(new LgpdTerceiros { Codigo = terceiroRevogado.Codigo },"");
                }

            }
            catch
            {
                // This rethrow also covers the case where no row is found, or where the lookup
                // itself fails.
                throw new Exception("Falha ao revogar consentimento de Terceiro");

            }
        }
        

       public void PesquisarFornecedores()
        {
            // The first column, with an empty header, binds to Selecionar. "Extended" lets several
            // rows be chosen, and "Codigo" is passed as the main filter.
            var selecionados = this.EfetuarPesquisa<Entidade>(new List<ColunaGenerica>()
            {

                new ColunaGenerica(){Cabecalho ="", NomePropriedade = "Selecionar", LaguraColuna = 50},
                new ColunaGenerica(){Cabecalho = "Código", NomePropriedade = "Codigo", LaguraColuna=120},
                new ColunaGenerica(){Cabecalho = "Terceiro", NomePropriedade = "NomeFantasia", LaguraColuna=1000},

            }, _repositorioEntidade.ObterFornecedores(), "Pesquisa de Terceiros", "Extended", "Codigo");

            CodigosTerceiros = selecionados?.Select(x => x.Codigo).ToList();

            if (CodigosTerceiros != null && CodigosTerceiros.Count > 0)
            {
                var msg = new CaixaMensagemViewModel(500, 200, "Confirma Permissão de acesso a esse dado \r\n aos Fornecedores selecionados?", 14, "Sim", "Não");
                // ShowDialog blocks until the box closes. Only a Sim answer goes on to write the
                // grants.
                new WindowManager().ShowDialog(msg);
                if (msg.Resposta == Tecnologia.Enums.CaixaMensagemResposta.Sim)
               { 
                    try
                    {
                        // Each code is granted on its own. With codes 5, 8 and 9, a failure on 8
                        // leaves 5 granted and 9 untried.
                        foreach (var FornecedorCod in CodigosTerceiros)
                        {
                            this.GravarDadosTerceiros(_codigoEntidade,_campo, FornecedorCod);
                        }
                        ToastNotifications.Messages.SuccessExtensions.ShowSuccess(Tecnologia.Notificador.ObterInstancia, $"Terceiros Inseridos com Sucesso!");
                    }
                    catch (Exception)
                     {
                         ToastNotifications.Messages.ErrorExtensions.ShowError(Tecnologia.Notificador.ObterInstancia, $"Erro ao Inserir Terceiros.");
                     }
               
                }
               
            }
        }
     private List<T> EfetuarPesquisa<T>(List<ColunaGenerica> dadosColunas, List<T> itens, string titulo,
       string modoSelecao = "Extended", string filtroPrincipal = "") where T : new()
        {
            // The main filter goes to the screen's constructor, before the columns and rows are
            // added.
            var tela = new TelaPesquisaViewModel(filtroPrincipal);
            tela.TituloJanela = titulo;
            tela.ModoSelecao = modoSelecao;
            tela.AdicionarRegistros(dadosColunas, itens);
            new WindowManager().ShowDialog(tela);
            // After a double-click, the result of BuscarItemSelecionado is used; otherwise the
            // selection comes from BuscarItensSelecionados.
            return tela.DuploClick ? tela.BuscarItemSelecionado<T>() : tela.BuscarItensSelecionados<T>();
        }
    }
}
