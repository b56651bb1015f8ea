using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Cadastro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Design.ViewModels.Agco;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Tests.Negocios;
using Npgsql;
using Xunit;

namespace Mivorio.Empresarial.Tests.Design
{
    /// <summary>
    /// The AGCO screen hands its company and branch to IntegracaoAgcoServico, which reads the company's and
    /// the branch's CNPJ (PostgreSQL stand-in, tables made from their mappings) before it builds the trial
    /// balance.
    /// </summary>
    [Collection(nameof(IoCTestes))]
    public class IntegracaoAgcoTestes
    {
        [Fact]
        public void IntegrarBuscaAEmpresaEAFilialDaTela()
        {
            IoC.IniciarInstanciasPadroes();
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            RepositorioBaseEmpresarial.InjetarInstancia(new RepositorioBase(BancoTeste.ConnectionString, TipoBanco.PostgreSQL));
            BancoTeste.RecriarTabela(new Empresa { Codigo = 1, CnpjCpf = new CriptografiaServico().Cifra("11222333000181") });
            BancoTeste.RecriarTabela(new Filial { Codigo = 2, CodigoEmpresa = 1, CodigoEntidade = 1 });
            // The database numbers the entity 1.
            BancoTeste.RecriarTabela(new Entidade { NumeroCPFCNPJ = "11.222.333/0002-62" });
            BancoTeste.RecriarTabela<Cidade>();
            BancoTeste.RecriarTabela<Estado>();
            BancoTeste.RecriarTabela<EnderecoPais>();

            var erro = Record.Exception(() => new IntegracaoAgcoViewModel(1, 2, 5).IntegrarAgco());

            // Company 1 and its branch 2 are found, so the run goes on to the trial balance, whose work tables
            // (dbo.TMP_BALANCETE, filled by T-SQL) this PostgreSQL stand-in does not have.
            Assert.Contains("dbo.tmp_balancete", Assert.IsType<PostgresException>(erro).MessageText);
        }
    }
}
