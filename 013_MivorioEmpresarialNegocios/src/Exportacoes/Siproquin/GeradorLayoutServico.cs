/*
 * Assembles the Siproquin export as one text, one line per record. ObterTexto builds the company
 * identification record from the export parameters and a CNPJ lookup. It fetches every other block
 * from SiproquinRepositorio with the same parameters. It then writes each record's Gerar("")
 * output in a fixed order: identification, the general statement and its children, national
 * movements, international movements, and finally the production, transformation, consumption and
 * manufacturing blocks. A parent record is written immediately before its own child records. The
 * reporting month becomes text through the Description attribute of the Mes enum, which
 * GetDescription reads by reflection.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Fabricacao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.IdentificacaoEmpresa;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoConsumo;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoProducao;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoTransformacao;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    /// <summary>
    /// Meant for one export per instance: the output builder is a field that ObterTexto appends to
    /// and never clears, so a second call returns the first text followed by a new copy.
    /// </summary>
    public class GeradorLayoutServico
    {
        /// <summary>
        /// Filters passed unchanged to every repository query; its DataInicio also supplies the
        /// year and month written into the identification record.
        /// </summary>
        private readonly ParametrosExportacao ParametrosExportacao;
        private readonly SiproquinRepositorio _siproquimRepositorio;
        private readonly IRepositorioBase _repositorioBase;
        private readonly StringBuilder sb = new StringBuilder();

        public GeradorLayoutServico(IRepositorioBase repositorioBase, ParametrosExportacao parametrosExportacao)
        {
            ParametrosExportacao = parametrosExportacao;
            _repositorioBase = repositorioBase;
            // Both repositories used by this class work over the same IRepositorioBase passed in
            // here.
            _siproquimRepositorio = new SiproquinRepositorio(repositorioBase);
        }

        public string ObterTexto()
        {
            // Year and month come from DataInicio alone, so a start date in month 3 writes the
            // Description of (Mes)3. The CNPJ is looked up again by CodigoEmpresa on every call.
            var identificacaoEmpresa = new IdentificacaoEmpresaEM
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
                Cnpj = new EmpresaRepositorio(_repositorioBase).ObterCnpjEmpresa(ParametrosExportacao.CodigoEmpresa),
                Mes = ObterDescricaoMes(ParametrosExportacao.DataInicio.Month),
            };

            var blocoDemonstrativo = new DemonstrativoGeralDG
            {
                ProdutosCompostosPC = _siproquimRepositorio.ObterBlocoProdutoCompostoPC(ParametrosExportacao),
                ProdutosControladosPR = _siproquimRepositorio.ObterBlocoProdutoControladoPR(ParametrosExportacao),
                ResiduosControladosRC = _siproquimRepositorio.ObterBlocoResiduoControladoRC(ParametrosExportacao),
                ResiduosControladosRS = _siproquimRepositorio.ObterBlocoResiduoControladoRS(ParametrosExportacao)
            };

            // All blocks are fetched before any text is written, so a failing query throws before
            // this call appends anything. The fetch order differs from the write order below,
            // where FB is written last.
            var blocoMovimentacaoMVN = _siproquimRepositorio.ObterBlocoMovimentacaoNacionalProdutosQuimicosMVN(ParametrosExportacao);

            var blocoUtilizacaoProducaoUP = _siproquimRepositorio.ObterBlocoUtilizacaoProducaoUP(ParametrosExportacao);

            var blocoProdutoFinalProducaoUF = _siproquimRepositorio.ObterBlocoProdutoFinalProduzidoUF(ParametrosExportacao);

            var blocoFabricacaoFB = _siproquimRepositorio.ObterBlocoFabricacaoFB(ParametrosExportacao);

            var blocoUtilizacaoTransformacaoUT = _siproquimRepositorio.ObterBlocoUtilizacaoTransformacaoUT(ParametrosExportacao);

            var blocoUtilizacaoTransformacaoUZ = _siproquimRepositorio.ObterBlocoProdutoFinalProduzidoTransformacaoUZ(ParametrosExportacao);

            var blocoUtilizacaoConsumoUC = _siproquimRepositorio.ObterBlocoUtilizacaoConsumoUC(ParametrosExportacao);

            var blocoMovimentacaoMVI = _siproquimRepositorio.ObterBlocoMovimentacaoInternacionalProdutosQuimicosMVI(ParametrosExportacao);

            // The identification line always comes first, followed by the general statement header
            // line.
            sb.AppendLine(identificacaoEmpresa.Gerar(""));
            sb.AppendLine(blocoDemonstrativo.Gerar(""));
            // Under the general statement, PR records are written first, then PC, RC and RS,
            // although the initializer above lists PC first.
            blocoDemonstrativo.ProdutosControladosPR.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
            });

            // Each PC line is followed directly by its own SC lines, so substances sit beneath the
            // compound they belong to.
            blocoDemonstrativo.ProdutosCompostosPC.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
                x.SubstanciasControladasSC.ToList().ForEach(y =>
                {
                    sb.AppendLine(y.Gerar(""));
                });
            });

            blocoDemonstrativo.ResiduosControladosRC.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
            });

            // Same parent-then-children layout: each RS line is followed by its RB lines.
            blocoDemonstrativo.ResiduosControladosRS.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
                x.ResiduosControladosRB.ToList().ForEach(y =>
                {
                    sb.AppendLine(y.Gerar(""));
                });
            });

            // Each national movement writes its MVN line, then all its MM lines, then the MT and
            // MA lines only when those records are present.
            blocoMovimentacaoMVN.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
                x.MovimentosMM.ToList().ForEach(y =>
                {
                    sb.AppendLine(y.Gerar(""));
                });

                if (x.TransporteMT != null)
                {
                    sb.AppendLine(x.TransporteMT.Gerar(""));
                }

                if (x.ArmazenagemMA != null)
                {
                    sb.AppendLine(x.ArmazenagemMA.Gerar(""));
                }
            });

            // International movements follow the national ones. Each optional child (TRA, TRI,
            // TER, AMZ, NF) is skipped when null, and the order among them is fixed.
            blocoMovimentacaoMVI.ToList().ForEach(x =>
            {
                sb.AppendLine(x.Gerar(""));
                if (x.ResponsavelPeloTransporteTRA != null)
                {
                    sb.AppendLine(x.ResponsavelPeloTransporteTRA.Gerar(""));
                }

                if (x.ResponsavelPeloTransporteTRI != null)
                {
                    sb.AppendLine(x.ResponsavelPeloTransporteTRI.Gerar(""));
                }

                if (x.LocalEntregaTER != null)
                {
                    sb.AppendLine(x.LocalEntregaTER.Gerar(""));
                }

                if (x.ResponsavelpelaArmazenagemAMZ != null)
                {
                    sb.AppendLine(x.ResponsavelpelaArmazenagemAMZ.Gerar(""));
                }

                // Item lines are written only inside this check, so a movement without a note
                // record produces no item lines.
                if (x.NotaFiscalNF != null)
                {
                    sb.AppendLine(x.NotaFiscalNF.Gerar(""));
                    x.NotaFiscalNF.Itens.ToList().ForEach(y =>
                    {
                        sb.AppendLine(y.Gerar(""));
                    });
                }
            });

            // The last six blocks are written in the order UP, UF, UT, UZ, UC, FB, each record on
            // its own line with no child records.
            if (blocoUtilizacaoProducaoUP.Any())
            {
                blocoUtilizacaoProducaoUP.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            if (blocoProdutoFinalProducaoUF.Any())
            {
                blocoProdutoFinalProducaoUF.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            if (blocoUtilizacaoTransformacaoUT.Any())
            {
                blocoUtilizacaoTransformacaoUT.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            if (blocoUtilizacaoTransformacaoUZ.Any())
            {
                blocoUtilizacaoTransformacaoUZ.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            if (blocoUtilizacaoConsumoUC.Any())
            {
                blocoUtilizacaoConsumoUC.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            if (blocoFabricacaoFB.Any())
            {
                blocoFabricacaoFB.ToList().ForEach(x =>
                {
                    sb.AppendLine(x.Gerar(""));
                });
            }

            // Returns everything appended to the shared builder so far; each line ends with
            // Environment.NewLine from AppendLine.
            return sb.ToString();
        }

        /// <summary>
        /// Expects a month number from DateTime.Month, 1 to 12. The number is cast straight to Mes,
        /// so the text is whatever Description that member carries, or null.
        /// </summary>
        private string ObterDescricaoMes(int mes)
        {
            return GetDescription((Mes)mes);
        }

        /// <summary>
        /// Returns null when the value has no single named member, because Enum.GetName then gives
        /// null, as for an undefined number or a combined flags value. It also returns null when
        /// the member has no DescriptionAttribute.
        /// </summary>
        public string GetDescription(Enum value)
        {
            Type type = value.GetType();
            string name = Enum.GetName(type, value);

            if (name != null)
            {
                FieldInfo field = type.GetField(name);

                if (field != null)
                {
                    if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attr)
                        return attr.Description;
                }
            }

            return null;
        }
    }
}
