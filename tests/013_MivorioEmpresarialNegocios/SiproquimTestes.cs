using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Negocios.Exportacoes.Siproquin;
using Mivorio.Empresarial.Tests.SpedFiscal;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class SiproquimTestes
    {
        [Fact]
        public void ObterTexto_MesSemMovimento_EscreveIdentificacaoDaEmpresaEDemonstrativo()
        {
            ConsultasTeste.UsarConsultas(sql =>
            {
                if (sql.Contains("NR_CPFCNPJ_SEM_FORMATO"))
                {
                    var cnpj = ConsultasTeste.Tabela(("NR_CPFCNPJ_SEM_FORMATO", typeof(string)));
                    cnpj.Rows.Add("12345678000190");
                    return cnpj;
                }
                return ConsultasTeste.Tabela(("Codigo", typeof(int)));
            });
            var parametros = new ParametrosExportacao
            {
                CodigoEmpresa = 1,
                CodigoFilial = 1,
                DataInicio = new DateTime(2026, 3, 1),
                DataFinal = new DateTime(2026, 3, 31),
                ComercializacaoNacional = true,
                Armazenamento = true
            };

            var linhas = new GeradorLayoutServico(RepositorioBaseEmpresarial.ObterInstancia, parametros).ObterTexto()
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(new[] { "EM12345678000190MAR202610000001", "DG" }, linhas);
        }
    }
}
