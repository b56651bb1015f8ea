/*
 * Imports product images from the e-commerce platform into the local database for each product
 * that the base class query reports as modified. ExecutarIntegracao runs IntegrarRegistros, which
 * passes the dynamic result rows to ImportarImagens, so each row must expose CD_MATERIAL and
 * CD_MATERIAL_ECOMMERCE. For each product, the platform's image list either yields one SQL
 * statement per image or, when the list is empty, an update of the local principal image. Platform
 * errors are collected in the shared _logsErro list, and the run reports success only if that list
 * is still empty after FinalizarOperacao.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoImagemProduto : ServicoImagemProdutoBase
    {
        #region Construtores

        public ServicoImagemProduto(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {

        }

        public ServicoImagemProduto(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {

        }

        #endregion Construtores

        #region Metodos Privados

        /// <summary>
        /// Builds an error entry tagged with the current service type, with no parent record and
        /// origin 0. The platform's error detail goes to Erro and the exception message to Retorno.
        /// </summary>
        private LogErro GerarLog(int codigoImagem, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = codigoImagem,
                CodigoRegistroPai = 0,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = 0
            };
        }

        private void ImportarImagens(List<dynamic> codigosProdutos)
        {
            foreach (var codigo in codigosProdutos)
            {
                try
                {
                    List<ImagemProduto> imagensProduto = ApiEcommerce.OperacoesProduto.ListarImagens((int)codigo.CD_MATERIAL_ECOMMERCE);

                    // An empty list means the platform holds no images for this product. In that
                    // case the local principal image, if one exists, is updated by the base class
                    // SQL instead, and continue skips the per-image step.
                    if (imagensProduto.Count == 0)
                    {
                        var imagemPrincipal = _repositorio.BuscarPorQueryGerador<MaterialEcommerceImagem>(string.Format("CD_MATERIAL = {0} AND X_PRINCIPAL = 1", codigo.CD_MATERIAL));

                        if (imagemPrincipal != null)
                            _repositorio.Query(RetornarSqlAtualizacaoImagemAposExclusaoEcommerce(imagemPrincipal, codigo.CD_MATERIAL));

                        continue;
                    }

                    imagensProduto.ForEach(x => _repositorio.Query(RetornarSqlAtualizacaoInsercaoImagem(x, codigo.CD_MATERIAL)));
                }
                catch (ExcecaoEcommerce e)
                {
                    // Only platform exceptions are caught here; they are logged under the
                    // product's CD_MATERIAL and the loop moves on to the next product. Any other
                    // exception leaves the loop and skips FinalizarOperacao.
                    _logsErro.Add(GerarLog(codigo.CD_MATERIAL, e));
                }
            }
        }

        private void IntegrarRegistros()
        {
            ImportarImagens(_repositorio.BuscarTodosPorQuery<dynamic>(RetornarSqlPesquisaProdutosModificados()).ToList());
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            // All three listed options run the same import; any other value skips it but still
            // finalizes.
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    
                    IntegrarRegistros();

                    break;

                case OpcaoIntegracao.ApenasRegistrosLog:

                    IntegrarRegistros();

                    break;

                case OpcaoIntegracao.Completa:

                    IntegrarRegistros();

                    break;
            }

            FinalizarOperacao();

            return !_logsErro.Any();
        }

        #endregion Métodos Públicos

    }
}
