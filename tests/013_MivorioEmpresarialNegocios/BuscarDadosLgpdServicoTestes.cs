using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.LGPD;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Negocios.LGPD;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// The grants of a person's data to third parties (LGPD), on the PostgreSQL stand-in with the table made
    /// from its mapping and the connection injected as the login does.
    /// </summary>
    [Collection(nameof(IoCTestes))]
    public class BuscarDadosLgpdServicoTestes
    {
        [Fact]
        public void ExcluirSoRelataSucessoQuandoOVinculoExistia()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            RepositorioBaseEmpresarial.InjetarInstancia(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL));
            BancoTeste.RecriarTabela(new LgpdTerceiros { Codigo = 1, CodigoEntidade = 5, CodigoTerceiro = 9, Campo = "DS_EMAIL" });

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var servico = new BuscarDadosLgpdServico(contexto);

                Assert.False(servico.ExcluirLgpdTerceiros(5, 8, "DS_EMAIL"));
                Assert.True(servico.ExcluirLgpdTerceiros(5, 9, "DS_EMAIL"));
                Assert.Empty(servico.BuscarTerceirosVinculadosEntidade(5, 9, "DS_EMAIL"));
            }
        }
    }
}
