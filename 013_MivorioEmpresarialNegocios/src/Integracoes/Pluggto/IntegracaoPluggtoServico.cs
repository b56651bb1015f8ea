/*
 * Runs the PluggTo integration routines for one company and branch. The constructor loads the
 * first ConfiguracaoPedido row of that company and branch that has an intermediary entity code. It
 * turns that row into a DadosConfiguracoesPluggto that every routine shares. ExecutarIntegracao
 * then picks the routines by service type. Each routine runs only if that configuration reports no
 * failure; otherwise it writes the configuration's notifications to the error log.
 */
using IntegradorPluggTo;
using IntegradorPluggTo.Entities.NotificationHandle;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.Pluggto;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes;
using Mivorio.Empresarial.Utilitarios;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto
{
    public class IntegracaoPluggtoServico
    {
        /// <summary>
        /// Built once per instance and shared by all three routines, together with its database
        /// context and API credentials.
        /// </summary>
        private readonly DadosConfiguracoesPluggto _configuracao;

        public IntegracaoPluggtoServico(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial, System.DateTime dataInicialSistema,
            System.DateTime dataFinalSistema, int codigoUsuario)
        {
            // At least one matching row is required: with none, FirstOrDefault yields null and the
            // member accesses in DefinirConfiguracoes throw.
            var configuracaoPedido = BuscarConfiguracaoPluggTo(contexto, codigoEmpresa, codigoFilial);
            _configuracao = DefinirConfiguracoes(contexto, codigoEmpresa, codigoFilial, codigoUsuario, dataInicialSistema,
                dataFinalSistema, configuracaoPedido.FirstOrDefault());
        }

        /// <summary>
        /// Values other than the two cases fall through and do nothing. For PedidoMercosCadastrado,
        /// orders are downloaded before invoice updates are sent. If the configuration has failed,
        /// both routines log the same notifications, once under PluggToPedido and once under
        /// PedidoMercosCadastrado.
        /// </summary>
        public void ExecutarIntegracao(TipoServicoIntegracao tipoIntegracao)
        {
            switch (tipoIntegracao)
            {
                case TipoServicoIntegracao.IntegracoesPluggTo:
                    IntegracoesProduto();
                    break;

                case TipoServicoIntegracao.PedidoMercosCadastrado:
                    BaixaPedido();
                    EnvioAtualizacaoPedido();
                    break;
            }
        }

        private void IntegracoesProduto()
        {
            if (_configuracao.ExistingFailure == false)
            {
                _configuracao.GerarArquivoLog("==== Inicio Rotina Integração Produto ====");

                IntegracaoProdutoServico.Integrar(_configuracao);

                _configuracao.GerarArquivoLog("==== Fim Rotina Integração Produto ====");
            }
            else
            {
                // Notifications are copied with ToList, and each Value is logged with the routine
                // name as prefix under this routine's service type.
                _configuracao.Notifications.ToList().ForEach(x => _configuracao.InserirLogErro("IntegracaoProduto: " + x.Value, TipoServicoIntegracao.PluggToProduto));
            }
        }

        private void BaixaPedido()
        {
            if (_configuracao.ExistingFailure == false)
            {
                _configuracao.GerarArquivoLog("==== Inicio Rotina Integração Pedido ====");

                IntegracaoPedidoServico.Integrar(_configuracao);

                _configuracao.GerarArquivoLog("==== Fim Rotina Integração Pedido ====");
            }
            else
            {
                _configuracao.Notifications.ToList().ForEach(x => _configuracao.InserirLogErro("BaixaPedido: " + x.Value, TipoServicoIntegracao.PluggToPedido));
            }
        }

        private void EnvioAtualizacaoPedido()
        {
            if (_configuracao.ExistingFailure == false)
            {
                _configuracao.GerarArquivoLog("==== Inicio Rotina Atualização de Pedido Faturado para PluggTo ====");

                AtualizacaoPedidoServico.AtualizarPedido(_configuracao);

                _configuracao.GerarArquivoLog("==== Fim Rotina Atualização Pedido Faturado====");
            }
            else
            {
                _configuracao.Notifications.ToList().ForEach(x => _configuracao.InserirLogErro("AtualizaçãoPedido: " + x.Value, TipoServicoIntegracao.PedidoMercosCadastrado));
            }
        }

        private DadosConfiguracoesPluggto DefinirConfiguracoes(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial, int codigoUsuario,
            System.DateTime dataInicialSistema, System.DateTime dataFinalSistema, ConfiguracaoPedido configuracaoPedido)
        {
            // The cast of CodigoEntidadeIntermediadora cannot meet a null here because
            // BuscarConfiguracaoPluggTo filters null codes out. GerarArquivoLog is handed over as
            // the log callback.
            return new DadosConfiguracoesPluggto(contexto, codigoEmpresa, codigoFilial, codigoUsuario,
                    (int)configuracaoPedido.CodigoEntidadeIntermediadora,
                    string.Empty, dataInicialSistema, dataFinalSistema, configuracaoPedido.DescricaoChaveApi, configuracaoPedido.DescricaoChaveAplicacao,
                    configuracaoPedido.DescricaoUsuarioPluggTo, configuracaoPedido.DescricaoSenhaPluggTo, GerarArquivoLog);

        }

        private IQueryable<ConfiguracaoPedido> BuscarConfiguracaoPluggTo(BancoContextoBase contexto, int codigoEmpresa, int codigoFilial)
        {
            return contexto.BuscarTodosRegistros<ConfiguracaoPedido>(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial && x.CodigoEntidadeIntermediadora != null);
        }

        /// <summary>
        /// Reads _configuracao, which is assigned only after the DadosConfiguracoesPluggto
        /// constructor returns, so this callback works only for log calls made after construction.
        /// </summary>
        private void GerarArquivoLog(string mensagem)
        {
            UtilitarioLogger.Gerar(mensagem, _configuracao.PathLog, _configuracao.FileNameLog);
        }
    }
}
