/*
 * Sends pending local product images to the e-commerce platform and stores the identifier the
 * platform returns for each one. ExecutarIntegracao runs a single pass whatever option it is
 * given: IntegrarRegistros loads the images selected by the base class query, and ExportarImagens
 * registers them one at a time. After each successful registration, the returned CodigoExterno is
 * copied onto the local object and saved through an SQL update, so an image whose registration
 * fails is left unchanged locally. Failures are gathered in _logsErro, and the result is true only
 * when none were logged.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoImagemProdutoExportacao : ServicoImagemProdutoBase
    {
        #region Construtores

        public ServicoImagemProdutoExportacao(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario)
        {
        }

        public ServicoImagemProdutoExportacao(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario)
        {
        }

        #endregion Construtores

        #region Metodos Privados

        private void IntegrarRegistros()
        {
            ExportarImagens(_repositorio.BuscarTodosPorQuery<ImagemProduto>(RetornarSqlPesquisaImagensAEnviar()).ToList());
        }

        private void ExportarImagens(List<ImagemProduto> imagensProduto)
        {
            foreach (var imagemProduto in imagensProduto)
            {
                try
                {
                    var imagemRetorno = ApiEcommerce.OperacoesProduto.CadastrarImagem(imagemProduto);

                    imagemProduto.CodigoExterno = imagemRetorno.CodigoExterno;

                    AtualizarCodigoExterno(imagemProduto);
                }
                catch (ExcecaoEcommerce e)
                {
                    // The error is logged under the image's own code. Codigo must hold a value
                    // here, because .Value on an empty nullable throws, and that exception would
                    // escape the loop.
                    _logsErro.Add(GerarLog(imagemProduto.Codigo.Value, e));
                }
            }
        }

        private void AtualizarCodigoExterno(ImagemProduto imagensProduto)
        {
            _repositorio.Query(RetornarSqlAtualizacaoCodigoExterno(imagensProduto));
        }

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

        #endregion Métodos Privados



        /// <summary>
        /// The option argument is ignored; every call performs the full export and then finalizes.
        /// </summary>
        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            IntegrarRegistros();

            FinalizarOperacao();

            return !_logsErro.Any();
        }
    }
}
