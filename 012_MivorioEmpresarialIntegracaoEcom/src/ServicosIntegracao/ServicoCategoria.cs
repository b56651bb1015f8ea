/*
 * Sends the branch's product categories to the e-commerce API, integrating a missing parent first
 * so the child can carry the parent's external code. Categories come from the base query, from the
 * error log of earlier runs, or both. Each is created when it has no external code yet and changed
 * otherwise. Every category that got through the API is saved back afterwards, and failures are
 * collected per category and written by FinalizarOperacao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Ecommerce;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.Entidades;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;


namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoCategoria : ServicoCategoriaBase
    {
        #region Construtores

        public ServicoCategoria(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario) { }

        public ServicoCategoria(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        public ServicoCategoria(IRepositorioBase repositorioBase)
            : base(repositorioBase) { }
        #endregion

        #region Metodos Privados
        private void AtualizarCategoria(Categoria categoria)
        {
            _repositorio.Query(RetornarSqlAtualizaCategoria(categoria));
        }

        /// <summary>
        /// Records the category code with LogOrigem.Sistema as origin; service, company and branch
        /// are added to the log key when the SQL is built.
        /// </summary>
        private LogErro GerarLog(Categoria categoria, ExcecaoEcommerce erro) => new LogErro
        {
            CodigoRegistro = categoria.Codigo.Value,
            Erro = erro.Erro,
            Retorno = erro.Message,
            TipoServico = _servicoAtual,
            Origem = (int)  LogOrigem.Sistema
        };

        /// <summary>
        /// Recursive. When the child has no parent external code, the parent is looked up first
        /// among processed categories (the objects returned by the API calls), then in the input
        /// list. A parent still without an external code is integrated and added to the processed
        /// list before the child, so it is saved even if the child then fails. If the parent code
        /// is above zero but no external code results, for instance because the parent is not in
        /// the list, the child is refused.
        /// </summary>
        private Categoria IntegrarRegistroUnico(List<Categoria> categorias, ref List<Categoria> categoriasProcessadas, Categoria categoria)
        {
            if (categoria.CodigoExternoPai == null)
            {
                var categoriaPai = categoriasProcessadas.Find(x => x.Codigo == categoria.CodigoCategoriaPai) ??
                                   categorias.Find(x => x.Codigo == categoria.CodigoCategoriaPai);

                if (categoriaPai != null && categoriaPai.CodigoExterno == null)
                {
                    categoriaPai = IntegrarRegistroUnico(categorias, ref categoriasProcessadas, categoriaPai);
                    categoriasProcessadas.Add(categoriaPai);
                }

                categoria.CodigoExternoPai = categoriaPai?.CodigoExterno;
                if (categoria.CodigoCategoriaPai > 0 && categoria.CodigoExternoPai == null)
                {
                    throw new ExcecaoEcommerce(Erro.Ecommerce, "Necessário integrar categoria pai");
                }
            }

            return categoria.CodigoExterno == null ? ApiEcommerce.OperacoesCategoria.Cadastrar(categoria) : ApiEcommerce.OperacoesCategoria.Alterar(categoria);
        }

        private void IntegrarRegistros(List<Categoria> categorias)
        {
            List<Categoria> categoriasProcessadas = new List<Categoria>();

            foreach (var categoria in categorias)
            {
                try
                {
                    // Skips a category already handled, such as a parent integrated through a
                    // child's recursion, or one listed both by the base query and by the log in a
                    // complete run.
                    if (categoriasProcessadas.Find(x => x.Codigo == categoria.Codigo) == null)
                    {
                        categoriasProcessadas.Add(IntegrarRegistroUnico(categorias, ref categoriasProcessadas, categoria));
                    }
                }
                catch (ExcecaoEcommerce e)
                {
                    // A parent that fails during recursion is logged under the child that
                    // triggered it.
                    _logsErro.Add(GerarLog(categoria, e));
                }
                catch (Exception e)
                {
                    // Any other exception is wrapped as a system error so it is logged the same
                    // way.
                    _logsErro.Add(GerarLog(categoria, new ExcecaoEcommerce(Erro.Sistema, e.Message)));
                }
            }

            // Saving happens after the loop, and the count includes parents integrated through
            // recursion.
            categoriasProcessadas.ForEach((x) => { AtualizarCategoria(x); });
            _quantidadeRegistrosIntegrados = categoriasProcessadas.Count;
        }

        #endregion

        #region Metodos Publicos
        public List<Categoria> PesquisarCategorias()
        {
            return _repositorio.BuscarTodosPorQuery<Categoria>(RetornarSqlConsultaCategoria(null)).ToList();
        }
        private List<Categoria> PesquisarCategoriasLog()
        {
            var logs = RetornarLogs();

            if (logs.Any())
            {
                // Matching logs are marked resolved before the records are reloaded; if the same
                // record fails again, the upsert reopens its row.
                _repositorio.Query(Consultas.RetornarSqlAtualizarLogResolvidos(logs.Select(x => x.Codigo).ToList(), _codigoUsuario));

                return _repositorio.BuscarTodosPorQuery<Categoria>(RetornarSqlConsultaCategoria(logs.Select(x =>x.CodigoRegistro).ToList())).ToList();
            }

            return new List<Categoria>();
        }

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
           switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarCategorias());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(PesquisarCategoriasLog());
                    break;
                case OpcaoIntegracao.Completa:
                    IntegrarRegistros(PesquisarCategorias().Concat(PesquisarCategoriasLog()).ToList());
                    break;
            }

            FinalizarOperacao();
            return !_logsErro.Any();
        }
        #endregion
    }
}
