/*
 * Builds the text of a monthly export file from the export parameters. It fills an identification
 * block from the parameter flags, the company CNPJ and the year and month of DataInicio, then
 * loads every other block through the repository before it writes anything. Records go into a
 * shared builder, one per line, in a fixed order, with each child record written directly under
 * its parent. The month is turned into text by reading the Description attribute of the matching
 * Mes enum member.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Fabricacao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.IdentificacaoEmpresa;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoConsumo;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoProducao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using Valdator.FileGenerator;
using DemonstrativoGeralDG = Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral.DemonstrativoGeralDG;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class GeradorLayout
    {
        private readonly ParametrosExportacao ParametrosExportacao;
        private readonly SiproquinRepositorio SiproquimRepositorio = new SiproquinRepositorio();
        /// <summary>
        /// This is a field, so every call to ObterTexto appends to the text left by earlier calls
        /// on the same instance. A second call returns the first output followed by a new copy.
        /// </summary>
        private readonly StringBuilder sb = new StringBuilder();

        public GeradorLayout(ParametrosExportacao parametrosExportacao)
        {
            ParametrosExportacao = parametrosExportacao;
        }

        /// <summary>
        /// Every repository query runs before the first line is written, so an exception from any
        /// query leaves nothing appended by this call. The method returns the builder's whole
        /// accumulated contents.
        /// </summary>
        public string ObterTexto()
        {
            // Only DataInicio feeds the year and the month. For a start date in March, Ano is that
            // date's year and Mes is the description of (Mes)3.
            var identificacao = new IdentificacaoEmpresaEM
            {
                ComercializacaoNacional = ParametrosExportacao.ComercializacaoNacional,
                ComercializacaoInternacional = ParametrosExportacao.ComercializacaoInternacional,
                Fabricacao = ParametrosExportacao.Fabricacao,
                Consumo = ParametrosExportacao.Consumo,
                Producao = ParametrosExportacao.Producao,
                Transformacao = ParametrosExportacao.Transformacao,
                Transporte = ParametrosExportacao.Transporte,
                Armazenamento = ParametrosExportacao.Armazenamento,
                Ano = ParametrosExportacao.DataInicio.Year,
                Cnpj = new EmpresaRepositorio().ObterCnpjEmpresa(ParametrosExportacao.CodigoEmpresa),
                Mes = ObterDescricaoMes(ParametrosExportacao.DataInicio.Month)
            };

            // The four lists are stored on the DG object and read back from it further down, when
            // their records are written.
            var demonstrativoGeralDG = new DemonstrativoGeralDG
            {
                ProdutosCompostosPC = SiproquimRepositorio.ObterBlocoProdutoCompostoPC(ParametrosExportacao),
                ProdutosControladosPR = SiproquimRepositorio.ObterBlocoProdutoControladoPR(ParametrosExportacao),
                ResiduosControladosRC = SiproquimRepositorio.ObterBlocoResiduoControladoRC(ParametrosExportacao),
                ResiduosControladosRS = SiproquimRepositorio.ObterBlocoResiduoControladoRS(ParametrosExportacao)
            };

            var movimentacaoNacionalProdutosQuimicosMVN =
                SiproquimRepositorio.ObterBlocoMovimentacaoNacionalProdutosQuimicosMVN(ParametrosExportacao);

            var listaUtilizacaoProducaoUP =
                SiproquimRepositorio.ObterBlocoUtilizacaoProducaoUP(ParametrosExportacao);

            var listaProdutoFinalProduzidoUF =
                SiproquimRepositorio.ObterBlocoProdutoFinalProduzidoUF(ParametrosExportacao);

            // FB is loaded here but written last, after UC.
            var listaFabricacaoFB =
                SiproquimRepositorio.ObterBlocoFabricacaoFB(ParametrosExportacao);

            var listaUtilizacaoTransformacaoUT =
                SiproquimRepositorio.ObterBlocoUtilizacaoTransformacaoUT(ParametrosExportacao);

            var listaProdutoFinalProduzidoTransformacaoUZ =
                SiproquimRepositorio.ObterBlocoProdutoFinalProduzidoTransformacaoUZ(ParametrosExportacao);

            var listaUtilizacaoConsumoUC =
                SiproquimRepositorio.ObterBlocoUtilizacaoConsumoUC(ParametrosExportacao);

            var movimentacaoInternacionalProdutosQuimicosMVI =
                SiproquimRepositorio.ObterBlocoMovimentacaoInternacionalProdutosQuimicosMVI(ParametrosExportacao);

            // Write order: identification, then DG, then PR records, then each PC followed by its
            // SC records, then RC records, then each RS followed by its RB records.
            sb.AppendLine(identificacao.Generate());
            sb.AppendLine(demonstrativoGeralDG.Generate());
            demonstrativoGeralDG.ProdutosControladosPR.ToList().ForEach(x => sb.AppendLine(x.Generate()));
            demonstrativoGeralDG.ProdutosCompostosPC.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Generate());
                x.SubstanciasControladasSC.ToList().ForEach(y => sb.AppendLine(y.Generate()));
            });
            demonstrativoGeralDG.ResiduosControladosRC.ToList().ForEach(x => sb.AppendLine(x.Generate()));
            demonstrativoGeralDG.ResiduosControladosRS.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Generate());
                x.ResiduosControladosRB.ToList().ForEach(y => sb.AppendLine(y.Generate()));
            });

            // Each national movement is written before its MM movements, followed by its optional
            // MT and MA records. A null MT or MA produces no line.
            movimentacaoNacionalProdutosQuimicosMVN.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Generate());
                x.MovimentosMM.ToList().ForEach(y =>
                {
                    sb.AppendLine(y.Generate());
                });

                if (x.TransporteMT != null) sb.AppendLine(x.TransporteMT.Generate());
                if (x.ArmazenagemMA != null) sb.AppendLine(x.ArmazenagemMA.Generate());
            });

            // International movements come after all national ones. Each optional child is written
            // only when it is present, in the order TRA, TRI, TER, AMZ. A present NF record is
            // followed by every one of its items.
            movimentacaoInternacionalProdutosQuimicosMVI.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Generate());

                if (x.ResponsavelPeloTransporteTRA != null) sb.AppendLine(x.ResponsavelPeloTransporteTRA.Generate());
                if (x.ResponsavelPeloTransporteTRI != null) sb.AppendLine(x.ResponsavelPeloTransporteTRI.Generate());
                if (x.LocalEntregaTER != null) sb.AppendLine(x.LocalEntregaTER.Generate());
                if (x.ResponsavelpelaArmazenagemAMZ != null) sb.AppendLine(x.ResponsavelpelaArmazenagemAMZ.Generate());

                if (x.NotaFiscalNF != null)
                {
                    sb.AppendLine(x.NotaFiscalNF.Generate());
                    x.NotaFiscalNF.Itens.ToList().ForEach(y =>
                    {
                        sb.AppendLine(y.Generate());
                    });
                }
            });

            // The remaining flat lists go last, in the order UP, UF, UT, UZ, UC, FB. An empty list
            // writes nothing.
            if (listaUtilizacaoProducaoUP.Count() > 0)
                listaUtilizacaoProducaoUP.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Generate());
                });

            if (listaProdutoFinalProduzidoUF.Count() > 0)
                listaProdutoFinalProduzidoUF.ToList().ForEach(x => sb.AppendLine(x.Generate()));

            if (listaUtilizacaoTransformacaoUT.Count() > 0)
                listaUtilizacaoTransformacaoUT.ToList().ForEach(x => sb.AppendLine(x.Generate()));

            if (listaProdutoFinalProduzidoTransformacaoUZ.Count() > 0)
                listaProdutoFinalProduzidoTransformacaoUZ.ToList().ForEach(x => sb.AppendLine(x.Generate()));

            if (listaUtilizacaoConsumoUC.Count() > 0)
                listaUtilizacaoConsumoUC.ToList().ForEach(x => sb.AppendLine(x.Generate()));

            if (listaFabricacaoFB.Count() > 0)
                listaFabricacaoFB.ToList().ForEach(x => sb.AppendLine(x.Generate()));

            return sb.ToString();
        }

        /// <summary>
        /// The month number, 1 to 12 from DateTime.Month, is cast straight to Mes, and that
        /// member's description is returned. A number that Mes does not define gives null.
        /// </summary>
        private string ObterDescricaoMes(int mes)
        {
            return GetDescription((Mes) mes);
        }

        #region Métodos

        /// <summary>
        /// Looks up the enum member name for the value, then the field of that name, and returns
        /// the text of its DescriptionAttribute. It returns null when the value has no named
        /// member, such as an out-of-range number, or when the member carries no
        /// DescriptionAttribute.
        /// </summary>
        public string GetDescription(Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                var field = type.GetField(name);
                if (field != null)
                {
                    var attribute = Attribute.GetCustomAttribute(field, typeof (DescriptionAttribute)) as DescriptionAttribute;
                    if (attribute != null)
                    {
                        return attribute.Description;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
