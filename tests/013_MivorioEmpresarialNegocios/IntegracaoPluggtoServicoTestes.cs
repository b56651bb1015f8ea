using System;
using System.Linq;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile.Enumeradores;
using Mivorio.Empresarial.Negocios.Integracoes.Pluggto;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The PluggTo run of a branch whose order settings lack the hub user: nothing is sent (no
    /// UrlApiPluggTo is set, so a call would fail), each missing credential is written to the
    /// e-commerce error log under the routine's service (PostgreSQL stand-in).
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class IntegracaoPluggtoServicoTestes
    {
        [Fact]
        public void CredencialEmBrancoVaiAoLogDeErrosSemChamarOHub()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            BancoTeste.RecriarTabela(new ConfiguracaoPedido
            {
                CodigoEmpresa = 1, CodigoFilial = 2, CodigoEntidadeIntermediadora = 5,
                DescricaoChaveApi = "app", DescricaoChaveAplicacao = "segredo", DescricaoUsuarioPluggTo = "", DescricaoSenhaPluggTo = "senha"
            });
            BancoTeste.RecriarTabela<EmpresaEcommerceLogErro>();

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
                new IntegracaoPluggtoServico(contexto, 1, 2, DateTime.Today, DateTime.Today, 3).ExecutarIntegracao(TipoServicoIntegracao.IntegracoesPluggTo);

            using (var db = new DataConnection(BancoTeste.Opcoes()))
            {
                var erro = Assert.Single(db.GetTable<EmpresaEcommerceLogErro>().ToList());
                Assert.Equal(TipoServicoIntegracao.PluggToProduto, erro.TipoServico);
                Assert.Equal("IntegracaoProduto: Usuário e senha PluggTo não informados.", erro.Retorno);
                Assert.Equal(1, erro.CodigoEmpresa);
            }
        }
    }
}
