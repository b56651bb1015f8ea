/*
 * Builds the NFCom XML parts for the CBS and IBS tax groups of each item, the subscriber block and
 * the government purchase groups. It also wraps the services that load the company, the note, the
 * issuer, the recipient and the note items. GerarXmlEnvioNFComOutrasNotas loads the note and hands
 * it to GerarDadosXml, which assembles the document. Every builder shares nameSpace, and the
 * government groups also depend on the utilizaTagsComprasGovernamentais flag. A builder returns
 * null to leave its group out, and XElement skips null content, so the parent element is written
 * without it.
 */
#pragma warning disable CS0168
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento.Outras_Notas;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Enums;
using Mivorio.Empresarial.Utilitarios.Enums.NFe;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Mivorio.Empresarial.Negocios.Faturamento.NFCom
{
    public partial class NFComunicacaoServico
    {
        private XElement PreencheDadosGRedCbs(NotaFiscalItens item, dynamic dados)
        {
            // gRed is written when the CST is "200" or the government purchase flag is on;
            // otherwise the null result leaves gRed out of gCBS.
            if (item.CodigoCstIbsCbs == "200" || this.utilizaTagsComprasGovernamentais)
            {
                // Values are written with two decimals and a dot whatever the culture, e.g.
                // 1234.5 becomes 1234.50.
                return new XElement(nameSpace + "gRed",
                    new XElement(nameSpace + "pRedAliq", Formatar(dados.AliquotaReducaoCbs)),
                    new XElement(nameSpace + "pAliqEfet", Formatar(dados.AliquotaEfetivaCbs)));
            }

            return null;
        }

        private XElement PreencheDadosGTribRegular(NotaFiscalItens item)
        {
            // Unlike gCBS, these values skip Formatar and are written through XElement's own
            // conversion of each property's type.
            return new XElement(nameSpace + "gTribRegular",
                new XElement(nameSpace + "CSTReg", item.CodigoCstIbsCbs),
                new XElement(nameSpace + "cClassTribReg", item.CodigoClassificacaoTributariaIbsCbs),
                new XElement(nameSpace + "pAliqEfetRegIBSUF", item.AliquotaEfetivaIbsEstadual),
                new XElement(nameSpace + "vTribRegIBSUF", item.ValorIbsEstadual),
                new XElement(nameSpace + "pAliqEfetRegIBSMun", item.AliquotaEfetivaIbsMunicipal),
                new XElement(nameSpace + "vTribRegIBSMun", item.ValorIbsMunicipal),
                new XElement(nameSpace + "pAliqEfetRegCBS", item.AliquotaEfetivaCbs),
                new XElement(nameSpace + "vTribRegCBS", item.ValorCbs));
        }

        private XElement PreencheDadosGCbsCredPres(NotaFiscalItens item)
        {
            // This CBS builder emits the gCBSCredPres element, distinct from the IBS builder below.
            return new XElement(nameSpace + "gCBSCredPres",
                        new XElement(nameSpace + "cCredPres", item.Codigo),
                        new XElement(nameSpace + "pCredPres", Formatar(0)));
        }

		/// <summary>
		/// Same shape as the CBS credit group: cCredPres takes the item code and pCredPres is
		/// always Formatar(0).
		/// </summary>
		private XElement PreencheDadosGIbsCredPres(NotaFiscalItens item)
		{
			return new XElement(nameSpace + "gIBSCredPres",
						new XElement(nameSpace + "cCredPres", item.Codigo),
						new XElement(nameSpace + "pCredPres", Formatar(0)));
		}
		private XElement PreencheDadosGCbs(NotaFiscalItens item)
		{
			// The item is passed twice because PreencheDadosGRedCbs takes dynamic data, so
			// AliquotaReducaoCbs and AliquotaEfetivaCbs are bound at run time on the item itself.
			return new XElement(nameSpace + "gCBS",
							   new XElement(nameSpace + "pCBS", Formatar(item.AliquotaCbs)),
							   PreencheDadosGRedCbs(item, item),
							   new XElement(nameSpace + "vCBS", Formatar(item.ValorCbs)));

		}

		/// <summary>
		/// notasReferenciadas defaults to null and is passed through to GerarDadosXml unchanged.
		/// </summary>
		private XDocument GerarXmlEnvioNFComOutrasNotas(string chave, int codigoLancamento, int ambiente, string horaServidor, List<NotaFiscalReferenciada> notasReferenciadas = null)
		{
			var empresa = ObterEmpresa();
			var nota = ObterNota(codigoLancamento);

			var xDadosLote = GerarDadosXml(chave, nota, ambiente, horaServidor, notasReferenciadas);

			return new XDocument(xDadosLote);
		}

		private Empresa ObterEmpresa()
        {
            return _buscaFilialServico.BuscarEmpresa(_codigoEmpresa);
        }

        private OutrasNotasEmitidas ObterNota(int codigoLancamento)
        {
            return _buscaFaturamentoServico.ObterOutrasNotas(codigoLancamento);
        }

        private Entidade ObterEmitente()
        {
            return _buscaFilialServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
        }

        private Entidade ObterDestinatario(int codigoEntidade)
        {
            return _buscaEntidadeServico.BuscarEntidade(codigoEntidade);
        }

        private List<OutrasNotasItens> ObterItensNota(int codigoLancamento)
        {
            return _buscaFaturamentoServico.ObterItensOutrasNotas(codigoLancamento);
        }

        private XElement GerarDadosAssinante(int codigoEntidade)
        {
            var dados = _dadosAssinanteRepositorio.ObterDadosAssinante(codigoEntidade);
            // No record or a non-positive entity code means no subscriber block, and the caller's
            // element is written without it.
            if (dados == null || dados.CodigoEntidade <= 0)
                return null;

            EEstadoIBGE uf; 

            // tpAssinante is fixed at 1. NroTermPrinc falls back to the contract number when the
            // terminal is empty, and either value is padded to eight digits: "1234" becomes
            // "00001234". PadLeft does not shorten longer values. Dates are written as yyyy-MM-dd.
            var assinante = new XElement(nameSpace + "assinante",
                new XElement(nameSpace + "iCodAssinante", dados.CodigoAssinante),
                new XElement(nameSpace + "tpAssinante", 1),
                new XElement(nameSpace + "tpServUtil", dados.NumeroTipoUtilizacao),
                new XElement(nameSpace + "nContrato", dados.NumeroContrato),
                new XElement(nameSpace + "dContratoIni", dados.DataInicioContrato.ToString("yyyy-MM-dd")),
                new XElement(nameSpace + "dContratoFim", dados.DataFimContrato.ToString("yyyy-MM-dd")),
                new XElement(nameSpace + "NroTermPrinc", string.IsNullOrEmpty(dados.NumeroTerminal) ? dados.NumeroContrato.PadLeft(8, '0') : dados.NumeroTerminal.PadLeft(8, '0')),
                Enum.TryParse(dados.Estado, out uf) ? new XElement(nameSpace + "cUFPrinc", (int)uf) : null);

            return assinante;
        }

        private XElement GerarDadosGovernamentaisOutrasNotas(int codigoEntidade, int codigoLancamento, OutrasNotasEmitidas nota)
        {

            // The referenced government notes are loaded before the recipient checks, even when
            // they end up unused.
            var listaGovernamentalReferenciada = _buscaFaturamentoServico.ObterNotasGovernamentaisReferenciadas(codigoLancamento);

            var destinatario = ObterDestinatario(codigoEntidade);

            var listaReferenciada = new List<XElement>();

            // All three conditions are needed: a known recipient, a positive government entity
            // type and the global flag.
            if (destinatario != null && destinatario.TipoEnteGovernamental > 0 && this.utilizaTagsComprasGovernamentais)
            {
                if (listaGovernamentalReferenciada.Count > 0)
                {
                    foreach (var item in listaGovernamentalReferenciada)
                    {
                        listaReferenciada.Add(new XElement(nameSpace + "refDFeAnt", item.Chave));
                    }
                }

                var indicadorPresenca = Convert.ToInt32(nota.NumeroIndicadorPresenca);
                bool dispensaLicitacao = nota.DispensadoLicitacao;
                // The reducer applies only when the recipient has a positive reduction, the
                // presence indicator is neither 1 nor 5, and the note is not exempt from bidding.
                // For example, a reduction of 10 with indicator 2 gives Formatar(10), while
                // indicator 1 gives "0.00".
                var exigeAliquotaValida = destinatario.AliquotaReducaoGovernamental > 0 && indicadorPresenca != 1 && indicadorPresenca != 5 && dispensaLicitacao == false;

                // One refDFeAnt element per referenced key comes after tpOperGov; an empty list
                // adds nothing.
                return new XElement(nameSpace + "gCompraGov",
                    new XElement(nameSpace + "tpEnteGov", destinatario.TipoEnteGovernamental),
                     new XElement(nameSpace + "pRedutor", exigeAliquotaValida ? Formatar(destinatario.AliquotaReducaoGovernamental) : "0.00"),
                     new XElement(nameSpace + "tpOperGov", nota.OperacaoEntePublico),
                     listaReferenciada ?? null
                    );
            }
            else
            {
                return null;
            }
        }

		private XElement PreencheDadosTribGovernamentalOutrasNotas(OutrasNotasItens item, bool enteGovernamental)
		{
			// Both the recipient's government status and the global flag must hold, or the item
			// gets no gTribCompraGov.
			if (!enteGovernamental || !this.utilizaTagsComprasGovernamentais)
				return null;

			return new XElement(nameSpace + "gTribCompraGov",
						new XElement(nameSpace + "pAliqIBSUF", item.AliquotaEfetivaIbsEstadual),
						new XElement(nameSpace + "vTribIBSUF", item.ValorIbsEstadual),
						new XElement(nameSpace + "pAliqIBSMun", item.AliquotaEfetivaIbsMunicipal),
						new XElement(nameSpace + "vTribIBSMun", item.ValorIbsMunicipal),
						new XElement(nameSpace + "pAliqCBS", item.AliquotaEfetivaCbs),
						new XElement(nameSpace + "vTribCBS", item.ValorCbs));
		}



	}
}
