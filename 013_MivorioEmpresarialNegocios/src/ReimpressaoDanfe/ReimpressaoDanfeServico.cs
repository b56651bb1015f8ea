/*
 * Rebuilds the data a DANFE reprint reads by parsing an invoice XML and writing rows into per-user
 * temporary tables. The note kind chosen at construction decides the XML's reading: as a service
 * invoice (NFSe) or as a product invoice (NFe). The parsed object then goes to the matching
 * overload of PopularDanfeComDadosDoXml. Each overload first deletes the logged-in user's earlier
 * rows from the temporary tables. It then inserts a header row and item rows, and for NFe also
 * installment rows and a message row, or for NFSe an optional message row. Every row carries the
 * same launch code and user code, which ties the rows of one reprint together.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using Mivorio.Empresarial.BD.Tabelas.Temporarias;
using Mivorio.Empresarial.Bibliotecas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Importacoes.NFe;
using Mivorio.Empresarial.Entities.Importacoes.NFSe;
using Mivorio.Empresarial.Enumerador;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Importacoes.NFe;
using Mivorio.Empresarial.Negocios.Importacoes.NFSe;
using Mivorio.Empresarial.Repositorio.Danfe;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Empresa = Mivorio.Empresarial.Dominio.Entidades.Empresa;

namespace Mivorio.Empresarial.Negocios.ReimpressaoDanfe
{
    /// <summary>
    /// Stateless apart from the fields set in the constructor, so one instance can serve repeated
    /// reprints of the same note kind.
    /// </summary>
    public class ReimpressaoDanfeServico
    {
        private readonly BancoContextoBase _contexto;
        private readonly IRepositorioBase _repositorioBase;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        /// <summary>
        /// Looks up material data by numeric code or by text identifier; both the NFe and NFSe item
        /// builders depend on it.
        /// </summary>
        private readonly BuscaMaterialServico _buscaEstoqueServico;
        private readonly DanfeRepositorio _danfeRepositorio;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        /// <summary>
        /// Supplies the company code and the installments of a launch, but only when the note kind
        /// is OutrasNotas.
        /// </summary>
        private readonly OutrasNotasRepositorio _repositorioOutrasNotas;
        private readonly OutrasNotasRepositorio _repositorioServico;

        /// <summary>
        /// Fixed for the life of the instance. It picks the XML parser in GeraDadosDanfeAtravesXml.
        /// In the NFe path it also decides whether the company code and the installments are read
        /// from the other-notes repository or left at their defaults.
        /// </summary>
        private TipoNota tipoNota;

        /// <summary>
        /// All helper services are built over the context and repository passed in here, so lookups
        /// and inserts share them.
        /// </summary>
        public ReimpressaoDanfeServico(
            IRepositorioBase repositorioBase,
            BancoContextoBase contexto,
            TipoNota tipoNota)
        {
            _contexto = contexto;
            _repositorioBase = repositorioBase;
            _buscaEntidadeServico = new BuscaEntidadeServico(_contexto);
            _faturamentoRepositorio = new FaturamentoRepositorio(_repositorioBase);
            _repositorioOutrasNotas = new OutrasNotasRepositorio(_repositorioBase);
            _buscaEstoqueServico = new BuscaMaterialServico(_contexto);
            _danfeRepositorio = new DanfeRepositorio(_repositorioBase);
            this.tipoNota = tipoNota;
        }

        /// <summary>
        /// Only the Servico and OutrasNotas kinds produce anything. For any other kind both
        /// branches are skipped and the temporary tables are left untouched, not even cleared. The
        /// two checks are separate ifs, but since tipoNota holds one value at most one branch runs.
        /// </summary>
        public void GeraDadosDanfeAtravesXml(XDocument xml, Int32 codigolancamento, Int32 codigoUsuarioLogado)
        {
            if (this.tipoNota == TipoNota.Servico)
            {
                ImportarNFSe NFSe = new ImportarNFSe();
                NFSe.LerXml(xml);

                PopularDanfeComDadosDoXml(NFSe, codigolancamento, codigoUsuarioLogado);

            }
            if (this.tipoNota == TipoNota.OutrasNotas)
            {
                ImportarNFe NFe = new ImportarNFe();
                NFe.LerXml(xml);
                
                PopularDanfeComDadosDoXml(NFe, codigolancamento, codigoUsuarioLogado);
            }
        }

        /// <summary>
        /// The old rows must be deleted first, or the reprint would mix rows from this user's
        /// previous run with the new ones. The message row is inserted unconditionally here, even
        /// when the XML has no fiscal message.
        /// </summary>
        private void PopularDanfeComDadosDoXml(ImportarNFe nfe, Int32 codigoLancamento, Int32 codigoUsuarioLogado)
        {
            LimparTabelasTemporariasDanfe(codigoUsuarioLogado);

            _contexto.Inserir(PopularNfeDanfeTemporaria(nfe, codigoLancamento, codigoUsuarioLogado));
            // Each item, and below each installment, is inserted one call at a time, in list
            // order.
            PopularNfeDanfeItensTemporaria(nfe, codigoLancamento, codigoUsuarioLogado).ForEach(item => _contexto.Inserir(item));
            PopularNfeDanfeDuplicatas(nfe, codigoLancamento, codigoUsuarioLogado).ForEach(item => _contexto.Inserir(item));
            _contexto.Inserir(PopularNfeDanfeMensagens(nfe, codigoLancamento, codigoUsuarioLogado));
        }

        /// <summary>
        /// Service invoices get no installment rows; the NFSe path has only a header, one item and
        /// at most one message.
        /// </summary>
        private void PopularDanfeComDadosDoXml(ImportarNFSe nfse, Int32 codigoLancamento, Int32 codigoUsuarioLogado)
        {
            LimparTabelasTemporariasDanfe(codigoUsuarioLogado);

            _contexto.Inserir(PopularNfseDanfeTemporaria(nfse, codigoLancamento, codigoUsuarioLogado));
            PopularNfseDanfeItensTemporaria(nfse, codigoLancamento, codigoUsuarioLogado).ForEach(item => _contexto.Inserir(item));

            var mensagemNfseDanfe = PopularNfseDanfeMensagens(nfse, codigoLancamento, codigoUsuarioLogado);

            // PopularNfseDanfeMensagens returns null when none of its candidate texts has content,
            // and then no message row is written.
            if (mensagemNfseDanfe != null)
                _contexto.Inserir(mensagemNfseDanfe);
        }

        /// <summary>
        /// Rows are removed only for the given user code, so other users' pending reprints in the
        /// same tables stay intact. The dependents table is also cleared, though nothing in this
        /// class refills it.
        /// </summary>
        private void LimparTabelasTemporariasDanfe(Int32 codigoUsuarioLogado)
        {
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE WHERE (CD_USUARIO =  {codigoUsuarioLogado} )");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_PRODUTOS_SERVICOS WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_PARCELAS WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_DEPENDENTES WHERE (CD_USUARIO = {codigoUsuarioLogado})");
            _contexto.ExecutarComando($"DELETE FROM DBO.TMP_NFE_DANFE_MENSAGENS_PADRAO WHERE (CD_USUARIO = {codigoUsuarioLogado})");
        }

        #region Locais_PopularNfeDanfeTemporaria    
        /// <summary>
        /// Builds the NFe header row. For recipient, emitter and transporter the CNPJ is used when
        /// present, otherwise the CPF. Decimal fields swap the XML's dot for a comma before
        /// Convert.ToDecimal, which reads the text with the thread's current culture; for example
        /// "1234.56" becomes "1234,56". Phones are split into the first two characters as area code
        /// and the rest as number, so "1133334444" gives "11" and "33334444". A phone of two
        /// characters or fewer leaves both parts null.
        /// </summary>
        private NfeDanfe PopularNfeDanfeTemporaria(ImportarNFe nfe, Int32 codigolancamento, Int32 codigoUsuarioLogado)
        {
            // The recipient's registered entity supplies the Funrural rate used below.
            var entidade = _buscaEntidadeServico.BuscarEntidadePorCpfCnpj(string.IsNullOrEmpty(nfe.NFe.Destinatario.CNPJ) ? nfe.NFe.Destinatario.CPF : nfe.NFe.Destinatario.CNPJ);
            var nfeDanfe = new NfeDanfe
            {
                CodigoLancamento = codigolancamento,
                NumeroDocumento = Convert.ToInt32(nfe.NFe.nNF),
                CodigoUsuario = codigoUsuarioLogado,
                TipoNfe = Convert.ToInt32(nfe.NFe.TpNF),
                NumeroSerie = nfe.NFe.Serie,
                CodigoCliente = String.IsNullOrEmpty(nfe.NFe.cCliente) ? null : Convert.ToInt32(nfe.NFe.cCliente),
                CPFCNPJCliente = String.IsNullOrEmpty(nfe.NFe.Destinatario.CNPJ) ? nfe.NFe.Destinatario.CPF : nfe.NFe.Destinatario.CNPJ,
                CodigoMunicipioServico = string.IsNullOrEmpty(nfe.NFe.Destinatario.cMun) ? 0 : Convert.ToInt32(nfe.NFe.Destinatario.cMun),
                BairroCliente = nfe.NFe.Destinatario.xBairro,
                ComplementoCliente = nfe.NFe.Destinatario.xCpl,
                CidadeCliente = nfe.NFe.Destinatario.xMun,
                CepCliente = nfe.NFe.Destinatario.CEP,
                InscricaoEstadualCliente = nfe.NFe.Destinatario.IE,
                DDDCliente = string.IsNullOrEmpty(nfe.NFe.Destinatario.Fone) || nfe.NFe.Destinatario.Fone.Length <= 2 ? null : nfe.NFe.Destinatario.Fone.Substring(0, 2),
                NumeroTelefoneCliente = string.IsNullOrEmpty(nfe.NFe.Destinatario.Fone) || nfe.NFe.Destinatario.Fone.Length <= 2 ? null : nfe.NFe.Destinatario.Fone.Substring(2),
                UfCliente = nfe.NFe.Destinatario.UF,
                NumeroCliente = string.IsNullOrEmpty(nfe.NFe.Destinatario.nro) ? null : Convert.ToInt32(nfe.NFe.Destinatario.nro),
                EnderecoCliente = nfe.NFe.Destinatario.xLgr,
                Cliente = nfe.NFe.Destinatario.xNome,
                Emitente = nfe.NFe.Emitente.xNome,
                InscricaoMunicipalEmitente = nfe.NFe.Emitente.IM,
                CPFCNPJEmitente = String.IsNullOrEmpty(nfe.NFe.Emitente.CNPJ) ? nfe.NFe.Emitente.CPF : nfe.NFe.Emitente.CNPJ,
                BairroEmitente = nfe.NFe.Emitente.xBairro,
                CidadeEmitente = nfe.NFe.Emitente.xMun,
                EnderecoEmitente = nfe.NFe.Emitente.xLgr,
                DDDEmitente = string.IsNullOrEmpty(nfe.NFe.Emitente.Fone) || nfe.NFe.Emitente.Fone.Length <= 2 ? null : nfe.NFe.Emitente.Fone.Substring(0, 2),
                NumeroTelefoneEmitente = string.IsNullOrEmpty(nfe.NFe.Emitente.Fone) || nfe.NFe.Emitente.Fone.Length <= 2 ? null : nfe.NFe.Emitente.Fone.Substring(2),
                InscricaoEstadualEmitente = nfe.NFe.Emitente.IE,
                UfEmitente = nfe.NFe.Emitente.UF,
                CepEmitente = nfe.NFe.Emitente.CEP,
                Quantidade = nfe.Produtos.Sum(x => Convert.ToDecimal(x.qCom.Replace(".", ","))),
                CPFCNPJTransportador = String.IsNullOrEmpty(nfe.NFe.Transportador.CNPJ) ? nfe.NFe.Transportador.CPF : nfe.NFe.Transportador.CNPJ,
                Tranportador = nfe.NFe.Transportador.xNome,
                BairroTransportador = nfe.NFe.Transportador.xBairro,
                CidadeTransportadora = nfe.NFe.Transportador.xMun,
                EnderecoTransportador = nfe.NFe.Transportador.xLgr,
                UfTransportador = nfe.NFe.Transportador.UF,
                Obs = nfe.NFe.infCpl,
                AliquotaFunrural = entidade.AliquotaFunrural,
                AliquotaSenar = 0m,
                AliquotaTributosNf = 0.00M,
                BaseIcms = Convert.ToDecimal(nfe.NFe.Total.vBC.Replace(".", ",")),
                ValorBaseIss = Convert.ToDecimal(nfe.NFe.Total.vBC.Replace(".", ",")),
                BaseIcmsSubst = Convert.ToDecimal(nfe.NFe.Total.vBCST.Replace(".", ",")),
                ValorCofins = Convert.ToDecimal(nfe.NFe.Total.vCOFINS.Replace(".", ",")),
                ValorPIS = Convert.ToDecimal(nfe.NFe.Total.vPIS.Replace(".", ",")),
                ValorDesconto = Convert.ToDecimal(nfe.NFe.Total.vDesc.Replace(".", ",")),
                ValorFrete = Convert.ToDecimal(nfe.NFe.Total.vFrete.Replace(".", ",")),
                ValorIpi = Convert.ToDecimal(nfe.NFe.Total.vIPI.Replace(".", ",")),
                ValorIss = 0.00M,
                ValorOutras = Convert.ToDecimal(nfe.NFe.Total.vOutro.Replace(".", ",")),
                ValorIcms = Convert.ToDecimal(nfe.NFe.Total.vICMS.Replace(".", ",")),
                ValorProdutos = Convert.ToDecimal(nfe.NFe.Total.vProd.Replace(".", ",")),
                ValorSeguro = Convert.ToDecimal(nfe.NFe.Total.vSeg.Replace(".", ","))
            };

            // The Funrural value is the entity's rate times the ICMS base. For example, a rate of
            // 0.015 on a base of 1000 gives 15.
            nfeDanfe.ValorFunrural = nfeDanfe.AliquotaFunrural * nfeDanfe.BaseIcms;
            // ISS is always zero in this header, so the sum is COFINS + PIS + IPI + ICMS. For
            // example, 10 + 5 + 20 + 0 + 100 gives 135.
            nfeDanfe.ValorTributosNf = nfeDanfe.ValorCofins + nfeDanfe.ValorPIS + nfeDanfe.ValorIpi + nfeDanfe.ValorIss + nfeDanfe.ValorIcms;
            // The total is copied from the XML's vTotal rather than derived from the parts above.
            nfeDanfe.ValorTotal = Convert.ToDecimal(nfe.NFe.Total.vTotal.Replace(".", ","));
            nfeDanfe.HoraSaida = nfe.NFe.hEmi.ToString();
            // Missing gross or net weights default to 0 instead of failing the conversion.
            nfeDanfe.PesoBruto = string.IsNullOrEmpty(nfe.Transportador.VolTransp.PesoBruto) ? 0 : Convert.ToDecimal(nfe.Transportador.VolTransp.PesoBruto.Replace(".", ","));
            nfeDanfe.PesoLiquido = string.IsNullOrEmpty(nfe.Transportador.VolTransp.PesoLiquido) ? 0 : Convert.ToDecimal(nfe.Transportador.VolTransp.PesoLiquido.Replace(".", ","));
            nfeDanfe.Marca = nfe.Transportador.VolTransp.Marca;
            nfeDanfe.Especie = nfe.Transportador.VolTransp.Especie;
            // vST is checked for emptiness first, so a note without substitution tax gets 0 here.
            nfeDanfe.ValorIcmsSubst = string.IsNullOrEmpty(nfe.NFe.Total.vST) ? 0 : Convert.ToDecimal(nfe.NFe.Total.vST.Replace(".", ","));
            // The operation code reuses the same TpNF value already stored in TipoNfe.
            nfeDanfe.CodigoOperacao = Convert.ToInt32(nfe.NFe.TpNF);

            return nfeDanfe;
        }
        #endregion
        #region Locais_PopularNfeDanfeItensTemporaria

        /// <summary>
        /// Builds one item row per product that can be matched to a registered material. Products
        /// with no match are skipped.
        /// </summary>
        private List<NfeDanfeItens> PopularNfeDanfeItensTemporaria(ImportarNFe nfe, Int32 codigolancamento, Int32 codigoUsuarioLogado)
        {
            var listaItens = new List<NfeDanfeItens>();
            // Advances only when a row is added, so item numbers stay consecutive among saved
            // rows. For example, if the second of three products has no material, the saved rows
            // are numbered 1 and 2.
            var item = 1;
            // When emitter and recipient share a state, every item gets the material's same-state
            // CME code; otherwise it gets the other-state code.
            var mesmaUf = nfe.Emitente.UF == nfe.Destinatario.UF;
            var situacaoTributaria = string.Empty;
            var aliquotaIpi = "0";
            var valorIpi = "0";
            // Stays 0 unless the note kind is OutrasNotas. The company query below then runs with
            // code 0.
            var codigoEmpresa = 0;
            
            if (this.tipoNota == TipoNota.OutrasNotas)
            {
                codigoEmpresa = _repositorioOutrasNotas.ObterNotas(codigolancamento).CodigoEmpresa;
            }
            
            // Reads the company's product-code setting once and stamps it on every item row.
            var codigoProdutoNfe = _contexto.BuscarTodosRegistros<Empresa>(x => x.cdEmpresa == codigoEmpresa).FirstOrDefault().nrCodigoProdutoNfe;

            // The CST/CSOSN local is declared outside the loop and only overwritten when
            // present. A product that lacks it inherits the previous product's value. The IPI
            // values fall back to zero when absent. When both CST and CSOSN are present, CSOSN wins.
            foreach (var produto in nfe.Produtos)
            {
                if (produto.Icms.CST != null)
                    situacaoTributaria = produto.Icms.CST.ToString();

                if (produto.Icms.CSOSN != null)
                    situacaoTributaria = produto.Icms.CSOSN.ToString();

                aliquotaIpi = produto.Ipi.pIPI ?? "0";

                valorIpi = produto.Ipi.vIPI ?? "0";

                DadosMaterial material;
                // A numeric cProd such as "00123" is looked up as material code 123; any
                // non-numeric text is looked up as an identifier string instead.
                if (int.TryParse(produto.cProd, out Int32 codigoIdentificador))
                {
                    material = _buscaEstoqueServico.BuscarDadosMateriais(codigoIdentificador);
                }
                else
                {
                    material = _buscaEstoqueServico.BuscarDadosMateriaisPorIdentificador(produto.cProd);
                }
                // A product whose material cannot be found is left out of the reprint, and its
                // number is not consumed.
                if (material != null)
                {
                    listaItens.Add(new NfeDanfeItens
                    {
                        CodigoLancamento = codigolancamento,
                        CodigoMaterial = material.CodigoMaterial,
                        CodigoIdentificacao = produto.cProd,
                        CodigoItem = item,
                        DescricaoCfop = produto.CFOP,
                        CodigoNcm = produto.NCM,
                        CodigoCme = mesmaUf ? material.CodigoCmeDuf : material.CodigoCmeFuf,
                        AliquotaIcms = Convert.ToDecimal(produto.Icms.pICMS.Replace(".", ",")),
                        AliquotaIpi = Convert.ToDecimal(aliquotaIpi.Replace(".", ",")),
                        CodigoMaterialFornecedor = material.CodigoMaterial.ToString(),
                        DescricaoMaterial = produto.xProd,
                        DescricaoUnidade = produto.uCom,
                        NumeroQuantidade = Convert.ToDecimal(produto.qCom.Replace(".", ",")),
                        CodigoUsuario = codigoUsuarioLogado,
                        ValorBaseIcms = Convert.ToDecimal(produto.Icms.vBC.Replace(".", ",")),
                        ValorBaseIcmsSubstituicao = produto.Icms.vBCST == null ? 0 : Convert.ToDecimal(produto.Icms.vBCST.Replace(".", ",")),
                        ValorIcms = Convert.ToDecimal(produto.Icms.vICMS.Replace(".", ",")),
                        ValorIcmsSubstituicao = produto.Icms.vICMSST == null ? 0 : Convert.ToDecimal(produto.Icms.vICMSST.Replace(".", ",")),
                        ValorIpi = Convert.ToDecimal(valorIpi.Replace(".", ",")),
                        ValorDescontoItem = produto.vDesc == null ? 0 : Convert.ToDecimal(produto.vDesc.Replace(".", ",")),
                        ValorTotal = Convert.ToDecimal(produto.vProd.Replace(".", ",")),
                        ValorUnitario = Convert.ToDecimal(produto.vUnCom.Replace(".", ",")),
                        DescricaoNatureza = produto.natOp,
                        DescricaoSituacaoTributaria = situacaoTributaria,
                        NumeroCodigoProdutoNfe = codigoProdutoNfe
                    });
                    item++;
                }
            }
            return listaItens;
        }
        #endregion
        #region Locais_PopularNfseDanfeItensTemporaria

        /// <summary>
        /// Builds the single item row of a service invoice. Values come from the parsed NFSe, plus
        /// the material tied to the launch in the billing services table, plus tags read directly
        /// from the raw XML. A null invoice or a null NFSe block yields an empty list.
        /// </summary>
        private List<NfeDanfeItens> PopularNfseDanfeItensTemporaria(ImportarNFSe nfse, Int32 codigoLancamento, Int32 codigoUsuarioLogado)
        {
            // This tries pt-BR only when the text has a comma, and otherwise, or if pt-BR rejects
            // the text, the invariant culture. Blank or unparsable text yields 0 rather than an
            // exception, so a missing tax value prints as zero.
            decimal ConverterDecimal(string valor)
            {
                if (string.IsNullOrWhiteSpace(valor))
                    return 0M;

                valor = valor.Trim();

                // For example, "1.234,56" parses under pt-BR as 1234.56, and "1,5" as 1.5.
                if (valor.Contains(",") && decimal.TryParse(valor, NumberStyles.Any, new CultureInfo("pt-BR"), out decimal resultadoBr))
                    return resultadoBr;

                // For example, "1234.56" has no comma and parses here as 1234.56.
                if (decimal.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal resultadoInvariant))
                    return resultadoInvariant;

                return 0M;
            }

            // Returns null for empty or non-numeric text such as "12a", instead of throwing.
            int? ConverterInt(string valor)
            {
                if (int.TryParse(valor, out int resultado))
                    return resultado;

                return null;
            }

            // Searches every descendant of the raw XML by local name, so namespaces and nesting
            // depth do not matter. The first match in document order wins. A missing document or
            // tag gives 0.
            decimal BuscarValorDecimalXml(string nomeTag)
            {
                var elemento = nfse.NFSe.XmlNFe?.Descendants()
                    .FirstOrDefault(x => x.Name.LocalName == nomeTag);

                if (elemento == null)
                    return 0M;

                return ConverterDecimal(elemento.Value);
            }

            // Same search as above, but takes the last matching element. It is used for the IBS
            // and CBS value tags, while their rate tags use the first match.
            decimal BuscarUltimoValorDecimalXml(string nomeTag)
            {
                var elemento = nfse.NFSe.XmlNFe?.Descendants()
                    .LastOrDefault(x => x.Name.LocalName == nomeTag);

                if (elemento == null)
                    return 0M;

                return ConverterDecimal(elemento.Value);
            }

            // Returns the first matching element's text, or an empty string when the document or
            // the tag is missing.
            string BuscarValorStringXml(string nomeTag)
            {
                var elemento = nfse.NFSe.XmlNFe?.Descendants()
                    .FirstOrDefault(x => x.Name.LocalName == nomeTag);

                return elemento?.Value ?? string.Empty;
            }

            var listaItens = new List<NfeDanfeItens>();

            // The local functions above only run when called, so checking for null here still
            // comes before any of them touches nfse.
            if (nfse == null || nfse.NFSe == null)
                return listaItens;

            // Prefers the municipal taxation code and falls back to the service-list item when
            // that is blank.
            string codigoServicoNfse = nfse.NFSe.Servico?.CodigoTributacaoMunicipio;

            if (string.IsNullOrWhiteSpace(codigoServicoNfse))
                codigoServicoNfse = nfse.NFSe.Servico?.ItemListaServico;


            // With no service row for the launch, FirstOrDefault yields 0 and the material lookup
            // below runs with code 0.
            var codigoMaterialNotaFaturamentoServico = _contexto
                    .ExecutarConsulta<Int32>(
                    $"SELECT CD_SERVICO FROM TBL_NOTAS_FATURAMENTO_SERVICOS WHERE CD_LANCAMENTO = {codigoLancamento}")
                    .FirstOrDefault();

            // The material may be null. Every use below guards it with the null-conditional
            // operator and falls back to 0 or an empty string.
            var material = _buscaEstoqueServico.BuscarDadosMateriais(codigoMaterialNotaFaturamentoServico);

            string descricaoServico = nfse.NFSe.Servico?.Discriminacao ?? string.Empty;

            // A missing Valores block makes each of these conversions receive null, and each then
            // yields 0.
            decimal valorServico = ConverterDecimal(nfse.NFSe.Valores?.ValorServicos);
            decimal valorIrrf = ConverterDecimal(nfse.NFSe.Valores?.ValorIr);
            decimal descontoIncondicionado = ConverterDecimal(nfse.NFSe.Valores?.DescontoIncondicionado);
            decimal descontoCondicionado = ConverterDecimal(nfse.NFSe.Valores?.DescontoCondicionado);
            decimal baseISS = ConverterDecimal(nfse.NFSe.Valores?.BaseCalculo);
            decimal aliquotaISS = ConverterDecimal(nfse.NFSe.Valores?.Aliquota);
            decimal valorISS = ConverterDecimal(nfse.NFSe.Valores?.ValorIss);
            decimal valorLiquidoNfse = ConverterDecimal(nfse.NFSe.Valores?.ValorLiquidoNfse);

            // There is one line with quantity 1, whose unit price is the service value. The total
            // prefers the net value when positive: service 1000 with net 950 gives 950, net 0
            // gives 1000. A material unit of at most two characters is kept ("KG"); anything
            // longer or blank becomes "UN". ISS counts as retained only when IssRetido is exactly
            // "1". The vBCPisCofins tag feeds the PIS, COFINS and CSLL bases, and vRetCSLL feeds
            // two fields.
            var item = new NfeDanfeItens
            {
                CodigoLancamento = codigoLancamento,
                CodigoMaterial = material?.CodigoMaterial ?? 0,
                CodigoIdentificacao = codigoServicoNfse ?? string.Empty,
                CodigoItem = 1,
                CodigoUsuario = codigoUsuarioLogado,
                CodigoMaterialFornecedor = material?.CodigoMaterial.ToString() ?? string.Empty,
                NumeroCodigoProdutoNfe = 0,

                DescricaoMaterial = descricaoServico,
                DescricaoServico = descricaoServico,
                DescricaoNatureza = string.Empty,
                DescricaoUnidade = !string.IsNullOrWhiteSpace(material?.DescricaoUnidade) && material.DescricaoUnidade.Length <= 2 ? material.DescricaoUnidade : "UN",
                DescricaoCfop = string.Empty,
                CodigoNcm = nfse.NFSe.Servico?.CodigoCnae ?? string.Empty,
                CodigoCme = ConverterInt(nfse.NFSe.CodigoTributacaoMunicipio),
                DescricaoSituacaoTributaria = string.Empty,

                NumeroQuantidade = 1M,
                ValorUnitario = valorServico,
                ValorServicos = valorServico,
                ValorTotal = valorLiquidoNfse > 0 ? valorLiquidoNfse : valorServico,
                ValorDescontoItem = descontoIncondicionado + descontoCondicionado,

                AliquotaIcms = 0M,
                AliquotaIpi = 0M,
                ValorBaseIcms = 0M,
                ValorBaseIcmsSubstituicao = 0M,
                ValorIcms = 0M,
                ValorIcmsSubstituicao = 0M,
                ValorIpi = 0M,

                ValorBaseIss = baseISS,
                AliquotaIss = aliquotaISS,
                ValorIss = valorISS,
                ValorIssRetido = nfse.NFSe.Servico?.IssRetido == "1" ? valorISS : 0M,
                ValorIrrfRetido = valorIrrf,
                ValorCsllRetido = BuscarValorDecimalXml("vRetCSLL"),
                ValorBasePis = BuscarValorDecimalXml("vBCPisCofins"),
                AliquotaPis = BuscarValorDecimalXml("pAliqPis"),
                ValorPis = BuscarValorDecimalXml("vPis"),
                AliquotaCofins = BuscarValorDecimalXml("pAliqCofins"),
                ValorCofins = BuscarValorDecimalXml("vCofins"),
                ValorTributosNfFederal = BuscarValorDecimalXml("vTotTribFed"),
                ValorTributosNfEstadual = BuscarValorDecimalXml("vTotTribEst"),
                ValorTributosNfMunicipal = BuscarValorDecimalXml("vTotTribMun"),
                AliquotaIrrf = BuscarValorDecimalXml("pIRRF"),
                AliquotaInss = BuscarValorDecimalXml("pRetPrev"),
                ValorInssRetido = BuscarValorDecimalXml("vRetPrev"),
                ValorPisRetido = BuscarValorDecimalXml("vRetPis"),
                ValorCofinsRetido = BuscarValorDecimalXml("vRetCofins"),
                ValorBaseCofins = BuscarValorDecimalXml("vBCPisCofins"),
                ValorBaseCsll = BuscarValorDecimalXml("vBCPisCofins"),

                DescricaoCodigoLista = BuscarValorStringXml("cNBS"),
                DescricaoServicoLista = BuscarValorStringXml("cTribNac"),
                NumeroPercentualReducaoIss = BuscarValorDecimalXml("pDR"),

                ValorIrrfRetidoCalculado = BuscarValorDecimalXml("vRetIRRF"),
                ValorPisCofinsCsllRetido = BuscarValorDecimalXml("vRetCSLL"),
                ValorOutrasRetencoes = BuscarValorDecimalXml("vOutrasRetencoes"),

                AliquotaIbsMunicipalRegular = BuscarValorDecimalXml("pIBSMun"),
                ValorIbsMunicipalRegular = BuscarUltimoValorDecimalXml("vIBSMun"),

                AliquotaIbsEstadualRegular = BuscarValorDecimalXml("pIBSUF"),
                ValorIbsEstadualRegular = BuscarUltimoValorDecimalXml("vIBSUF"),

                AliquotaCbsRegular = BuscarValorDecimalXml("pCBS"),
                ValorCbsRegular = BuscarUltimoValorDecimalXml("vCBS"),

                AliquotaDiferimentoIbsMunicipal = BuscarValorDecimalXml("pDifMun"),
                ValorDiferimentoIbsMunicipal = BuscarValorDecimalXml("vDifMun"),

                AliquotaDiferimentoIbsEstadual = BuscarValorDecimalXml("pDifUF"),
                ValorDiferimentoIbsEstadual = BuscarValorDecimalXml("vDifUF"),

                AliquotaDiferimentoCbs = BuscarValorDecimalXml("pDifCBS"),
                ValorDiferimentoCbs = BuscarValorDecimalXml("vDifCBS")
            };

            // Exactly one row is added, whatever the service discrimination contains.
            listaItens.Add(item);

            return listaItens;
        }
        #endregion
        #region Locais_PopularNfseDanfeTemporaria

        /// <summary>
        /// Builds the NFSe header row. Product-only fields such as ICMS, IPI, freight, weights and
        /// transporter are fixed at zero or null. Service fields come from the parsed NFSe, with
        /// null-conditional access throughout, so a missing block yields empty or default values.
        /// </summary>
        private NfeDanfe PopularNfseDanfeTemporaria(
               ImportarNFSe nfse,
               Int32 codigoLancamento,
               Int32 codigoUsuarioLogado)
        {
            // Same parsing rules as ConverterDecimal in the item builder: pt-BR when the text has
            // a comma, otherwise invariant, and 0 for blank or unparsable text.
            decimal ToDecimal(string valor)
            {
                if (string.IsNullOrWhiteSpace(valor))
                    return 0m;

                valor = valor.Trim();

                if (valor.Contains(",") && decimal.TryParse(valor, NumberStyles.Any, new CultureInfo("pt-BR"), out decimal resultadoBr))
                    return resultadoBr;

                if (decimal.TryParse(valor, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal resultadoInvariant))
                    return resultadoInvariant;

                return 0m;
            }

            // Blank text gives null. Non-blank text goes through Convert.ToInt32, so text that is
            // not an integer throws a FormatException rather than yielding null.
            int? ToNullableInt(string valor)
            {
                return string.IsNullOrWhiteSpace(valor)
                    ? null
                    : Convert.ToInt32(valor);
            }

            // Uses DateTime.TryParse with the current culture and returns null when the text
            // cannot be read, including when it is null.
            DateTime? ToNullableDate(string valor)
            {
                if (DateTime.TryParse(valor, out DateTime resultado))
                    return resultado;

                return null;
            }

            // First tries the date and time joined by a space. If that fails, it tries the date
            // alone, so an unreadable time still keeps the date. A blank date gives null without
            // any parsing.
            DateTime? ToNullableDateTime(string data, string hora)
            {
                if (string.IsNullOrWhiteSpace(data))
                    return null;

                if (DateTime.TryParse(data + " " + hora, out DateTime resultado))
                    return resultado;

                if (DateTime.TryParse(data, out resultado))
                    return resultado;

                return null;
            }

            // CNPJ takes precedence over CPF for the service taker, matching the rule used for NFe
            // recipients.
            var cpfCnpjTomador = string.IsNullOrWhiteSpace(nfse.NFSe?.Tomador?.Cnpj)
                ? nfse.NFSe?.Tomador?.Cpf
                : nfse.NFSe?.Tomador?.Cnpj;

            // The entity is looked up only when a document number exists. Otherwise the Funrural
            // rate below falls back to 0.
            var entidade = string.IsNullOrWhiteSpace(cpfCnpjTomador)
                ? null
                : _buscaEntidadeServico.BuscarEntidadePorCpfCnpj(cpfCnpjTomador);

            // Both phones are split below like the NFe ones: the first two characters become the
            // area code and the remainder the number. Phones of two characters or fewer leave both
            // parts null.
            var telefoneNfseTomador = nfse.NFSe?.Tomador?.Telefone;
            var telefoneNfseFornecedor = nfse.NFSe?.Prestador?.Telefone;

            // Client and emitter cities are looked up in the cities table by the NFSe municipality
            // code, with single quotes doubled inside the literal; no match gives an empty string.
            // Obs falls back to the service discrimination when infCpl is blank. ValorTotal
            // prefers the net value when positive, otherwise vTotal. ValorTributosNf holds only
            // the ISS value. Emission and launch date-time are built from the same date and time.
            var nfeDanfe = new NfeDanfe
            {
                CodigoLancamento = codigoLancamento,
                NumeroDocumento = ToNullableInt(nfse.NFSe?.Numero) ?? 0,
                CodigoUsuario = codigoUsuarioLogado,
                NumeroSerie = nfse.NFSe?.Serie,
                TipoNfe = 0,
                CodigoOperacao = 0,
                CodigoCliente = string.IsNullOrWhiteSpace(nfse.NFSe?.cCliente)
                    ? null
                    : Convert.ToInt32(nfse.NFSe.cCliente),
                CPFCNPJCliente = FormatarCpfCnpj(cpfCnpjTomador),
                Cliente = nfse.NFSe?.Tomador?.RazaoSocial ?? string.Empty,
                BairroCliente = nfse.NFSe?.Tomador?.Bairro ?? string.Empty,
                ComplementoCliente = null,
                CidadeCliente = _contexto.ExecutarConsulta<string>(
                        $"SELECT TOP 1 DS_CIDADE FROM TBL_ENDERECO_CIDADES WHERE DS_CODIGO_NFSE = '{nfse.NFSe?.Tomador?.CodigoMunicipio?.Replace("'", "''")}'")
                    .FirstOrDefault() ?? string.Empty,
                CepCliente = nfse.NFSe?.Tomador?.Cep ?? string.Empty,
                InscricaoEstadualCliente = null,
                DDDCliente = !string.IsNullOrWhiteSpace(telefoneNfseTomador) && telefoneNfseTomador.Length > 2
                    ? telefoneNfseTomador.Substring(0, 2)
                    : null,
                NumeroTelefoneCliente = !string.IsNullOrWhiteSpace(telefoneNfseTomador) && telefoneNfseTomador.Length > 2
                    ? telefoneNfseTomador.Substring(2)
                    : null,
                UfCliente = nfse.NFSe?.Tomador?.Uf ?? string.Empty,
                NumeroCliente = ToNullableInt(nfse.NFSe?.Tomador?.Numero),
                EnderecoCliente = nfse.NFSe?.Tomador?.Endereco ?? string.Empty,
                Emitente = nfse.NFSe?.Prestador?.RazaoSocial ?? string.Empty,
                Email = nfse.NFSe?.Prestador?.Email ?? string.Empty,
                InscricaoMunicipalEmitente = nfse.NFSe?.Prestador?.InscricaoMunicipal,
                CPFCNPJEmitente = FormatarCpfCnpj(
                    string.IsNullOrWhiteSpace(nfse.NFSe?.Prestador?.Cnpj)
                        ? nfse.NFSe?.Prestador?.Cpf
                        : nfse.NFSe?.Prestador?.Cnpj),
                CepEmitente = nfse.NFSe?.Prestador?.Cep ?? string.Empty,
                BairroEmitente = nfse.NFSe?.Prestador?.Bairro ?? string.Empty,
                CidadeEmitente = _contexto.ExecutarConsulta<string>(
                        $"SELECT TOP 1 DS_CIDADE FROM TBL_ENDERECO_CIDADES WHERE DS_CODIGO_NFSE = '{nfse.NFSe?.Prestador?.CodigoMunicipio?.Replace("'", "''")}'")
                    .FirstOrDefault() ?? string.Empty,
                EnderecoEmitente = nfse.NFSe?.Prestador?.Endereco ?? string.Empty,
                DDDEmitente = !string.IsNullOrWhiteSpace(telefoneNfseFornecedor) && telefoneNfseFornecedor.Length > 2
                    ? telefoneNfseFornecedor.Substring(0, 2)
                    : null,
                NumeroTelefoneEmitente = !string.IsNullOrWhiteSpace(telefoneNfseFornecedor) && telefoneNfseFornecedor.Length > 2
                    ? telefoneNfseFornecedor.Substring(2)
                    : null,
                InscricaoEstadualEmitente = null,
                UfEmitente = nfse.NFSe?.Prestador?.Uf ?? string.Empty,
                Quantidade = 0M,
                CPFCNPJTransportador = null,
                Tranportador = null,
                BairroTransportador = null,
                CidadeTransportadora = null,
                EnderecoTransportador = null,
                UfTransportador = null,
                Obs = string.IsNullOrWhiteSpace(nfse.NFSe?.infCpl)
                    ? nfse.NFSe?.DiscriminacaoServico
                    : nfse.NFSe.infCpl,
                AliquotaFunrural = entidade?.AliquotaFunrural ?? 0M,
                AliquotaSenar = 0m,
                AliquotaTributosNf = 0m,
                BaseIcms = 0m,
                ValorBaseIss = ToDecimal(nfse.NFSe?.BaseCalculo),
                BaseIcmsSubst = 0m,
                ValorCofins = 0m,
                ValorPIS = 0m,
                ValorDesconto =
                    ToDecimal(nfse.NFSe?.DescontoCondicionado) +
                    ToDecimal(nfse.NFSe?.DescontoIncondicionado),
                ValorFrete = 0m,
                ValorIpi = 0m,
                ValorIss = ToDecimal(nfse.NFSe?.ValorIss),
                ValorOutras = 0m,
                ValorImpostoRetidoServicos = ToDecimal(nfse.NFSe?.IssRetido),
                ValorIcms = 0m,
                ValorProdutos = ToDecimal(nfse.NFSe?.vTotal),
                ValorSeguro = 0m,
                ValorFunrural = 0m,
                ValorTributosNf = ToDecimal(nfse.NFSe?.ValorIss),
                ValorTotal =
                    ToDecimal(nfse.NFSe?.ValorLiquido) > 0m
                        ? ToDecimal(nfse.NFSe?.ValorLiquido)
                        : ToDecimal(nfse.NFSe?.vTotal),
                HoraSaida = nfse.NFSe?.hEmi,
                PesoBruto = 0m,
                PesoLiquido = 0m,
                Marca = null,
                Especie = null,
                ValorIcmsSubst = 0m,
                ChaveNfe = nfse.NFSe?.nChave,
                Emissao = ToNullableDateTime(
                    nfse.NFSe?.dEmi,
                    nfse.NFSe?.hEmi),
                DataCompetencia = ToNullableDate(
                    nfse.NFSe?.Competencia),
                DataHoraLancamento = ToNullableDateTime(
                    nfse.NFSe?.dEmi,
                    nfse.NFSe?.hEmi),
                CodigoMunicipioServico = ToNullableInt(
                    nfse.NFSe?.CodigoMunicipioServico)
            };

            return nfeDanfe;
        }

        /// <summary>
        /// Strips everything but digits and then formats by length. Eleven digits get the CPF mask,
        /// so "12345678901" becomes "123.456.789-01". Fourteen digits get the CNPJ mask, so
        /// "12345678000195" becomes "12.345.678/0001-95". Any other length returns the input
        /// unchanged, including its punctuation.
        /// </summary>
        private string FormatarCpfCnpj(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;

            string numeros = SomenteNumeros(valor);

            // Converting to a number drops leading zeros, but the zero placeholders in the mask
            // restore them, so "01234567890" becomes "012.345.678-90".
            if (numeros.Length == 11)
                return Convert.ToUInt64(numeros).ToString(@"000\.000\.000\-00");

            if (numeros.Length == 14)
                return Convert.ToUInt64(numeros).ToString(@"00\.000\.000\/0000\-00");

            return valor;
        }

        /// <summary>
        /// Keeps only characters that char.IsDigit accepts. For example, "123.456.789-01" becomes
        /// "12345678901". Blank input gives an empty string.
        /// </summary>
        private string SomenteNumeros(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return string.Empty;

            return new string(valor.Where(char.IsDigit).ToArray());
        }
        #endregion
        #region Locais_PopularNfseDanfeMensagens

        /// <summary>
        /// Picks the first non-blank text in this order: fiscal information, complementary
        /// information, additional information, service discrimination. When all are blank it
        /// returns null, and the caller then inserts nothing.
        /// </summary>
        private NfeDanfeMensagensPadrao PopularNfseDanfeMensagens(ImportarNFSe nfse, Int32 codigoLancamento, Int32 codigoUsuarioLogado)
        {
            string mensagem = null;


            if (!string.IsNullOrWhiteSpace(nfse.NFSe?.infAdFisco))
                mensagem = nfse.NFSe.infAdFisco;

            else if (!string.IsNullOrWhiteSpace(nfse.NFSe?.infCpl))
                mensagem = nfse.NFSe.infCpl;

            else if (!string.IsNullOrWhiteSpace(nfse.NFSe?.InfAdic))
                mensagem = nfse.NFSe.InfAdic;


            else if (!string.IsNullOrWhiteSpace(nfse.NFSe?.DiscriminacaoServico))
                mensagem = nfse.NFSe.DiscriminacaoServico;

            if (string.IsNullOrWhiteSpace(mensagem))
                return null;

            return new NfeDanfeMensagensPadrao
            {
                CodigoLancamento = codigoLancamento,
                CodigoUsuario = codigoUsuarioLogado,
                DescricaoMensagem = mensagem
            };
        }
        #endregion
        #region Locais_PopularNfeDanfeDuplicatas

        /// <summary>
        /// Installments are read only for the OutrasNotas kind; for any other kind the list stays
        /// empty and no rows are produced. Each row repeats the total installment count and the
        /// invoice number, so three installments all get NumeroParcelas 3.
        /// </summary>
        private List<NfeDanfeParcelas> PopularNfeDanfeDuplicatas(ImportarNFe nfe, Int32 codigolancamento, Int32 codigoUsuarioLogado)
        {
            var listaDuplicatas = new List<NfeDanfeParcelas>();
            var listaParcelasNota = new List<IPagamentoParcela>();

            if (tipoNota == TipoNota.OutrasNotas)
            {
                // The repository's rows are cast to IPagamentoParcela, which supplies the due
                // date, number and value copied below.
                listaParcelasNota = _repositorioOutrasNotas.RetornarParcelasNotaFiscal(codigolancamento).Cast<IPagamentoParcela>().ToList();
            }

            foreach (var item in listaParcelasNota)
            {
                listaDuplicatas.Add(new NfeDanfeParcelas
                {
                    CodigoLancamento = codigolancamento,
                    CodigoUsuario = codigoUsuarioLogado,
                    DataVencimento = item.DataVencimento,
                    NumeroParcela = item.NumeroParcela,
                    NumeroParcelas = listaParcelasNota.Count,
                    NumeroDocumento = Convert.ToInt32(nfe.NFe.nNF),
                    ValorParcela = item.Valor
                });
            }
            return listaDuplicatas;
        }
        #endregion
        #region Locais_PopularNfeDanfeMensagens

        /// <summary>
        /// Always returns a message row, using the XML's fiscal information as is, even when that
        /// text is empty or null.
        /// </summary>
        private NfeDanfeMensagensPadrao PopularNfeDanfeMensagens(ImportarNFe nfe, Int32 codigoLancamento, Int32 codigoUsuarioLogado)
        {
            var nfeDanfeMensagem = new NfeDanfeMensagensPadrao
            {
                CodigoLancamento = codigoLancamento,
                CodigoUsuario = codigoUsuarioLogado,
                DescricaoMensagem = nfe.NFe.infAdFisco
            };

            return nfeDanfeMensagem;
        }
        #endregion
    }
}
