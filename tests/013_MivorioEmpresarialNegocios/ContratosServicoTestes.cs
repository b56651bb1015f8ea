using System;
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Contratos;
using Mivorio.Empresarial.Negocios.Faturamento.Contratos;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    /// <summary>
    /// Contract totals on the PostgreSQL stand-in: each line counts the months from its start to its
    /// end, both included, across years.
    /// </summary>
    [Collection(nameof(TomadorTecnoSpeedTestes))]
    public class ContratosServicoTestes
    {
        [Fact]
        public void TotaisFixoEVariavelContamOsMesesAtravesDoAno()
        {
            DataConnection.DefaultDataProvider = ProviderName.PostgreSQL;
            // November to February: 4 months.
            BancoTeste.RecriarTabela(new ContratoValorFixo { Codigo = 1, CodigoContrato = 5, CodigoServico = 8, Quantidade = 2, Valor = 100m, DataInicio = new DateTime(2025, 11, 1), DataFim = new DateTime(2026, 2, 28) });
            // March 2025 to May 2026: 15 months.
            BancoTeste.RecriarTabela(new ContratoValorVariavel { Codigo = 1, CodigoContrato = 5, CodigoServico = 8, Quantidade = 1, Valor = 10m, DataInicio = new DateTime(2025, 3, 1), DataFim = new DateTime(2026, 5, 31) });

            using (var contexto = new BancoContexto(BancoTeste.Opcoes()))
            {
                var servico = new ContratosServico(contexto);

                Assert.Equal(800m, servico.BuscarValorTotalContratoValoresFixos(5, 8));
                Assert.Equal(150m, servico.BuscarValorTotalContratoValoresVariaveis(5, 8));
            }
        }
    }
}
