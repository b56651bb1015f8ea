/*
 * Reads a service-invoice XML document into an nNFSe invoice object and an nProtNFSe protocol
 * object. LerXml is the entry point. It stores the document in a shared field, replaces both
 * outputs with new objects, then picks one of two parsing paths. A root named "nfse" that has an
 * "nf" child and some "numero_nfse" descendant goes to GetNFSePadraoNacional, which matches
 * element local names case-insensitively and ignores namespaces. Any other document is read by a
 * chain of Get methods that look up elements only inside the namespace held in ns. Either path
 * sets NFSe to null when no invoice number is found, and each Get method rewraps exceptions in
 * Excessao.
 */
using Mivorio.Empresarial.Entities.Importacoes.Interfaces;
using Mivorio.Empresarial.Entities.Importacoes.NFe;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using Mivorio.Empresarial.Entities.Importacoes.NFSe;

namespace Mivorio.Empresarial.Negocios.Importacoes.NFSe
{
    public class ImportarNFSe : IImportarDocumentoFiscal
    {
        /// <summary>
        /// Shared input for every private reader; it is only set by LerXml, so the Get methods
        /// assume LerXml has already run.
        /// </summary>
        XDocument ArquivoXml;
        /// <summary>
        /// Prepended to every element name in the structured path; an element in any other
        /// namespace, or in none, is not matched there.
        /// </summary>
        XNamespace ns = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// Service description captured by GetNFSe and copied later by GetInformacaoAdicional, so
        /// GetNFSe must run first.
        /// </summary>
        string natureza;

        /// <summary>
        /// Parsed invoice; it is null after LerXml when the document yields no invoice number.
        /// </summary>
        public nNFSe NFSe { get; set; }
        /// <summary>
        /// Filled only by GetProtNFSe; on the national path it stays a fresh object with no fields
        /// read.
        /// </summary>
        public nProtNFSe ProtNFSe { get; set; }

        /// <summary>
        /// Validates the input, resets the outputs, and dispatches to one parsing path; a null
        /// document or a document without a root throws before any state is built.
        /// </summary>
        public void LerXml(XDocument arquivoXml)
        {
            ArquivoXml = arquivoXml;
            if (ArquivoXml == null || ArquivoXml.Root == null)
            {
                throw new Excessao("O XML da NFSe não foi informado ou está inválido.", null);
            }
            // New instances on each call keep values from a previous document out of this result.
            this.NFSe = new nNFSe();
            ProtNFSe = new nProtNFSe();

            if (XmlEhPadraoNacional())
            {
                // The national path fills every section itself, so none of the structured Get
                // methods run after it.
                GetNFSePadraoNacional();
                // An empty number means the document held no readable invoice, and callers see a
                // null NFSe.
                if (string.IsNullOrWhiteSpace(NFSe.Numero))
                {
                    this.NFSe = null;
                }
                return;
            }

            // GetNFSe must run before the number check, because it is the step that sets Numero;
            // GetProtNFSe still runs even if the invoice is then discarded.
            GetNFSe();
            GetProtNFSe();
            if (string.IsNullOrWhiteSpace(NFSe.Numero))
            {
                this.NFSe = null;
                return;
            }
            // Each remaining step searches the whole document for its own section, independent of
            // the InfNfse block GetNFSe used.
            GetPrestador();
            GetTomador();
            GetServico();
            GetValores();
            GetInformacaoAdicional();
        }

        /// <summary>
        /// All three tests must hold. For example, a root &lt;NFSE&gt; with an &lt;nf&gt; child and
        /// a &lt;numero_nfse&gt; anywhere below returns true, while a structured response root
        /// fails the first test.
        /// </summary>
        private bool XmlEhPadraoNacional()
        {
            return ArquivoXml.Root.Name.LocalName.Equals("nfse", StringComparison.OrdinalIgnoreCase) &&
                   ArquivoXml.Root.Elements().Any(x => x.Name.LocalName.Equals("nf", StringComparison.OrdinalIgnoreCase)) &&
                   ArquivoXml.Descendants().Any(x => x.Name.LocalName.Equals("numero_nfse", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Looks only at direct children and returns the first match by local name, ignoring case.
        /// A null parent returns null, so chained lookups simply carry null forward.
        /// </summary>
        private XElement BuscarElementoFilho(XElement elemento, string nome)
        {
            if (elemento == null)
            {
                return null;
            }

            return elemento.Elements().FirstOrDefault(x => x.Name.LocalName.Equals(nome, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Same matching as BuscarElementoFilho, but searches at any depth and returns the first
        /// match in document order.
        /// </summary>
        private XElement BuscarElementoDescendente(XElement elemento, string nome)
        {
            if (elemento == null)
            {
                return null;
            }

            return elemento.Descendants().FirstOrDefault(x => x.Name.LocalName.Equals(nome, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Walks the names one level at a time; for example (prestador, "cpfcnpj") reads
        /// prestador's direct child "cpfcnpj". Any missing step ends the walk with null.
        /// </summary>
        private string BuscarValor(XElement elemento, params string[] caminho)
        {
            var atual = elemento;

            foreach (var item in caminho)
            {
                atual = BuscarElementoFilho(atual, item);
                if (atual == null)
                {
                    return null;
                }
            }

            // XElement.Value concatenates all text below the element, not only its direct text.
            return atual.Value;
        }

        private string BuscarValorDescendente(XElement elemento, string nome)
        {
            return BuscarElementoDescendente(elemento, nome)?.Value;
        }

        /// <summary>
        /// Keeps only the digit characters, so "(12) 3456-7890" becomes "1234567890". Blank input,
        /// or input with no digits, gives null instead of an empty string.
        /// </summary>
        private string ApenasNumeros(string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
            {
                return null;
            }

            var retorno = new string(valor.Where(char.IsDigit).ToArray());

            return string.IsNullOrWhiteSpace(retorno) ? null : retorno;
        }

        /// <summary>
        /// Strips punctuation, so "12.345.678/0001-90" becomes the 14-digit "12345678000190".
        /// </summary>
        private string NormalizarCpfCnpj(string valor)
        {
            return ApenasNumeros(valor);
        }

        /// <summary>
        /// Maps the flat national layout, where most fields are direct children of "nf",
        /// "prestador", "tomador" or the service list, onto the same nNFSe shape the structured
        /// path produces.
        /// </summary>
        private void GetNFSePadraoNacional()
        {
            try
            {
                var nfse = ArquivoXml.Root;
                var nf = BuscarElementoFilho(nfse, "nf");
                var prestador = BuscarElementoFilho(nfse, "prestador");
                var tomador = BuscarElementoFilho(nfse, "tomador");
                // Only the first "lista" found at any depth under "itens" is read, so the service
                // fields come from a single item.
                var servico = BuscarElementoDescendente(BuscarElementoFilho(nfse, "itens"), "lista");
                // Leaving Numero null here makes LerXml discard the NFSe.
                if (nf == null)
                {
                    return;
                }

                var cnpjPrestador = NormalizarCpfCnpj(BuscarValor(prestador, "cpfcnpj"));
                var cnpjTomador = NormalizarCpfCnpj(BuscarValor(tomador, "cpfcnpj"));
                var observacao = BuscarValor(nf, "observacao");
                var discriminacao = BuscarValor(servico, "descritivo");

                NFSe.nChave = BuscarValor(nf, "chave_acesso_nfse_nacional");
                NFSe.Numero = BuscarValor(nf, "numero_nfse");
                NFSe.Serie = BuscarValor(nf, "serie_nfse");
                NFSe.CodigoVerificacao = BuscarValor(nf, "cod_verificador_autenticidade");
                NFSe.dEmi = BuscarValor(nf, "data_nfse");
                NFSe.hEmi = BuscarValor(nf, "hora_nfse");
                NFSe.Competencia = BuscarValor(nf, "data_fato");
                NFSe.vTotal = BuscarValor(nf, "valor_total");
                // The net value is taken from the same element as the total.
                NFSe.ValorLiquido = BuscarValor(nf, "valor_total");
                NFSe.ValorIr = BuscarValor(nf, "valor_ir");
                NFSe.DescontoIncondicionado = BuscarValor(nf, "valor_desconto");
                // No conditional discount is read in this layout, so it is fixed at "0".
                NFSe.DescontoCondicionado = "0";
                NFSe.ValorDeducoes = BuscarValor(servico, "valor_deducao");
                NFSe.BaseCalculo = BuscarValor(servico, "valor_tributavel");
                NFSe.Aliquota = BuscarValor(servico, "aliquota_item_lista_servico");
                NFSe.ValorIss = BuscarValor(servico, "valor_issrf");
                // Gives "2" when the withheld ISS value is missing, blank or exactly the text
                // "0,00", and "1" otherwise. This is a text comparison, not a numeric one.
                NFSe.IssRetido = string.IsNullOrWhiteSpace(NFSe.ValorIss) || NFSe.ValorIss == "0,00" ? "2" : "1";
                // Uses the item description when it has text, otherwise falls back to the invoice
                // observation.
                NFSe.DiscriminacaoServico = !string.IsNullOrWhiteSpace(discriminacao) ? discriminacao : observacao;
                NFSe.ItemListaServico = BuscarValor(servico, "codigo_item_lista_servico");
                NFSe.CodigoCnae = BuscarValor(servico, "codigo_nbs");
                NFSe.CodigoTributacaoMunicipio = BuscarValor(servico, "codigo_item_lista_servico");
                NFSe.CodigoMunicipioServico = BuscarValor(servico, "codigo_local_prestacao_servico");
                NFSe.MunicipioIncidencia = BuscarValor(servico, "codigo_local_prestacao_servico");
                // Picks the field by digit count: 14 digits go to Cnpj, 11 or fewer go to Cpf, and
                // null leaves both null. RazaoSocial and NomeFantasia receive the same digit
                // string, because no name is read from the prestador element.
                NFSe.Prestador = new nNFSePrestador()
                {
                    Cnpj = cnpjPrestador?.Length > 11 ? cnpjPrestador : null,
                    Cpf = cnpjPrestador?.Length <= 11 ? cnpjPrestador : null,
                    CodigoMunicipio = BuscarValor(prestador, "cidade"),
                    RazaoSocial = cnpjPrestador,
                    NomeFantasia = cnpjPrestador
                };
                NFSe.Tomador = new nNFSeTomador()
                {
                    Cnpj = cnpjTomador?.Length > 11 ? cnpjTomador : null,
                    Cpf = cnpjTomador?.Length <= 11 ? cnpjTomador : null,
                    RazaoSocial = BuscarValor(tomador, "nome_razao_social"),
                    Endereco = BuscarValor(tomador, "logradouro"),
                    Numero = BuscarValor(tomador, "numero_residencia"),
                    Bairro = BuscarValor(tomador, "bairro"),
                    CodigoMunicipio = BuscarValor(tomador, "cidade"),
                    Uf = BuscarValor(tomador, "estado"),
                    Cep = BuscarValor(tomador, "cep"),
                    Telefone = ApenasNumeros(BuscarValor(tomador, "fone_residencial")),
                    Email = BuscarValor(tomador, "email")
                };
                // Copies the flat fields set above, so the nested object and the flat fields
                // agree.
                NFSe.Servico = new nNFSeServico()
                {
                    Discriminacao = NFSe.DiscriminacaoServico,
                    ItemListaServico = NFSe.ItemListaServico,
                    CodigoCnae = NFSe.CodigoCnae,
                    CodigoTributacaoMunicipio = NFSe.CodigoTributacaoMunicipio,
                    CodigoMunicipio = NFSe.CodigoMunicipioServico,
                    MunicipioIncidencia = NFSe.MunicipioIncidencia,
                    IssRetido = NFSe.IssRetido
                };
                // Reads the same elements again rather than copying the flat fields, giving
                // matching values.
                NFSe.Valores = new nNFSeValores()
                {
                    ValorServicos = BuscarValor(nf, "valor_total"),
                    ValorDeducoes = BuscarValor(servico, "valor_deducao"),
                    ValorIr = BuscarValor(nf, "valor_ir"),
                    DescontoIncondicionado = BuscarValor(nf, "valor_desconto"),
                    DescontoCondicionado = "0",
                    BaseCalculo = BuscarValor(servico, "valor_tributavel"),
                    Aliquota = BuscarValor(servico, "aliquota_item_lista_servico"),
                    ValorIss = BuscarValor(servico, "valor_issrf"),
                    ValorLiquidoNfse = BuscarValor(nf, "valor_total")
                };
                NFSe.infCpl = observacao;
                NFSe.InfAdic = observacao;
                NFSe.infAdFisco = null;
                // On this path the emitter name is the provider's digit string assigned above.
                NFSe.xNomeEmitente = NFSe.Prestador.RazaoSocial;
                NFSe.xNomeDestinatario = NFSe.Tomador.RazaoSocial;
                NFSe.xUFDestinatario = NFSe.Tomador.Uf;
                NFSe.xImportado = "NÃO";
                NFSe.XmlNFe = ArquivoXml;
            }
            catch (Exception ex)
            {
                // MethodBase.GetCurrentMethod inside the catch names this method, so the message
                // records which parsing step failed; the original exception is kept as the inner
                // one.
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Reads the invoice header, identifiers and tax values from the first InfNfse block, and
        /// saves the service description in natureza.
        /// </summary>
        private void GetNFSe()
        {
            try
            {
                // Without InfNfse the method returns early and Numero stays null, so LerXml
                // discards the NFSe.
                var nfse = ArquivoXml.Descendants(ns + "InfNfse").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (nfse == null)
                {
                    return;
                }

                var declaracao = nfse.Descendants(ns + "InfDeclaracaoPrestacaoServico").Select(xmlLinq => xmlLinq).FirstOrDefault();
                var rps = nfse.Descendants(ns + "IdentificacaoRps").Select(xmlLinq => xmlLinq).FirstOrDefault();
                // Servico is looked up only under the declaration block; without a declaration,
                // every service field below becomes null.
                var servico = declaracao?.Descendants(ns + "Servico").Select(xmlLinq => xmlLinq).FirstOrDefault();
                var valoresNfse = nfse.Descendants(ns + "ValoresNfse").Select(xmlLinq => xmlLinq).FirstOrDefault();
                var valoresServico = servico?.Descendants(ns + "Valores").Select(xmlLinq => xmlLinq).FirstOrDefault();

                // The key falls back in order: the declaration's Id attribute, then InfNfse's Id,
                // then the first Numero found.
                NFSe.nChave = declaracao?.Attribute("Id")?.Value ?? nfse.Attribute("Id")?.Value ?? nfse.Descendants(ns + "Numero").FirstOrDefault()?.Value;
                // This takes the first "Numero" at any depth under InfNfse in document order, so
                // element order decides which number is read.
                NFSe.Numero = nfse.Descendants(ns + "Numero").FirstOrDefault()?.Value;
                NFSe.CodigoVerificacao = nfse.Descendants(ns + "CodigoVerificacao").FirstOrDefault()?.Value;
                NFSe.Competencia = declaracao?.Descendants(ns + "Competencia").FirstOrDefault()?.Value;
                NFSe.NumeroRps = rps?.Descendants(ns + "Numero").FirstOrDefault()?.Value;
                NFSe.Serie = rps?.Descendants(ns + "Serie").FirstOrDefault()?.Value;
                NFSe.TipoRps = rps?.Descendants(ns + "Tipo").FirstOrDefault()?.Value;
                var dataEmissao = nfse.Descendants(ns + "DataEmissao").FirstOrDefault()?.Value;
                DateTime dataConvertida;
                // TryParse uses the current culture. On success the value is split into
                // "dd-MM-yyyy" and "HH:mm:ss"; on failure the raw text goes to dEmi and hEmi is
                // not assigned.
                if (DateTime.TryParse(dataEmissao, out dataConvertida))
                {
                    NFSe.dEmi = dataConvertida.ToString("dd-MM-yyyy");
                    NFSe.hEmi = dataConvertida.ToString("HH:mm:ss");
                }
                else
                {
                    NFSe.dEmi = dataEmissao;
                }
                // Stored in the field as well, because GetInformacaoAdicional reuses it after the
                // other steps have run.
                natureza = servico?.Descendants(ns + "Discriminacao").FirstOrDefault()?.Value;
                NFSe.DiscriminacaoServico = natureza;
                NFSe.ItemListaServico = servico?.Descendants(ns + "ItemListaServico").FirstOrDefault()?.Value;
                NFSe.CodigoCnae = servico?.Descendants(ns + "CodigoCnae").FirstOrDefault()?.Value;
                NFSe.CodigoTributacaoMunicipio = servico?.Descendants(ns + "CodigoTributacaoMunicipio").FirstOrDefault()?.Value;
                NFSe.CodigoMunicipioServico = servico?.Descendants(ns + "CodigoMunicipio").FirstOrDefault()?.Value;
                NFSe.MunicipioIncidencia = servico?.Descendants(ns + "MunicipioIncidencia").FirstOrDefault()?.Value;
                NFSe.IssRetido = servico?.Descendants(ns + "IssRetido").FirstOrDefault()?.Value;
                NFSe.ResponsavelRetencao = servico?.Descendants(ns + "ResponsavelRetencao").FirstOrDefault()?.Value;
                NFSe.ExigibilidadeIss = servico?.Descendants(ns + "ExigibilidadeISS").FirstOrDefault()?.Value;
                NFSe.RegimeEspecialTributacao = declaracao?.Descendants(ns + "RegimeEspecialTributacao").FirstOrDefault()?.Value;
                NFSe.OptanteSimplesNacional = declaracao?.Descendants(ns + "OptanteSimplesNacional").FirstOrDefault()?.Value;
                NFSe.IncentivoFiscal = declaracao?.Descendants(ns + "IncentivoFiscal").FirstOrDefault()?.Value;
                // The gross and deduction amounts come from the service's Valores block, while the
                // base, rate, ISS and net amounts below come from ValoresNfse.
                NFSe.vTotal = valoresServico?.Descendants(ns + "ValorServicos").FirstOrDefault()?.Value;
                NFSe.ValorDeducoes = valoresServico?.Descendants(ns + "ValorDeducoes").FirstOrDefault()?.Value;
                NFSe.ValorIr = valoresServico?.Descendants(ns + "ValorIr").FirstOrDefault()?.Value;
                NFSe.DescontoIncondicionado = valoresServico?.Descendants(ns + "DescontoIncondicionado").FirstOrDefault()?.Value;
                NFSe.DescontoCondicionado = valoresServico?.Descendants(ns + "DescontoCondicionado").FirstOrDefault()?.Value;
                NFSe.BaseCalculo = valoresNfse?.Descendants(ns + "BaseCalculo").FirstOrDefault()?.Value;
                NFSe.Aliquota = valoresNfse?.Descendants(ns + "Aliquota").FirstOrDefault()?.Value;
                NFSe.ValorIss = valoresNfse?.Descendants(ns + "ValorIss").FirstOrDefault()?.Value;
                NFSe.ValorLiquido = valoresNfse?.Descendants(ns + "ValorLiquidoNfse").FirstOrDefault()?.Value;
                NFSe.ValorCredito = nfse.Descendants(ns + "ValorCredito").FirstOrDefault()?.Value;
                NFSe.xImportado = "NÃO";
                NFSe.XmlNFe = ArquivoXml;
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Fills the protocol only when a synchronous batch-response element exists; otherwise
        /// ProtNFSe keeps its empty fields.
        /// </summary>
        private void GetProtNFSe()
        {
            try
            {
                var retornoLote = ArquivoXml.Descendants(ns + "EnviarLoteRpsSincronoResposta").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (retornoLote != null)
                {
                    ProtNFSe.NumeroLote = retornoLote.Descendants(ns + "NumeroLote").FirstOrDefault()?.Value;
                    ProtNFSe.DataRecebimento = retornoLote.Descendants(ns + "DataRecebimento").FirstOrDefault()?.Value;
                    ProtNFSe.Protocolo = retornoLote.Descendants(ns + "Protocolo").FirstOrDefault()?.Value;
                }
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds the provider from two elements: Cnpj, Cpf and InscricaoMunicipal come from
        /// "Prestador", and names, address and contact come from "PrestadorServico". Either element
        /// may be missing, and nothing is built only when both are.
        /// </summary>
        private void GetPrestador()
        {
            try
            {
                var prestador = ArquivoXml.Descendants(ns + "Prestador").Select(xmlLinq => xmlLinq).FirstOrDefault();
                var prestadorServico = ArquivoXml.Descendants(ns + "PrestadorServico").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (prestador == null && prestadorServico == null)
                {
                    return;
                }

                NFSe.Prestador = new nNFSePrestador();
                NFSe.Prestador.Cnpj = prestador?.Descendants(ns + "Cnpj").FirstOrDefault()?.Value;
                NFSe.Prestador.Cpf = prestador?.Descendants(ns + "Cpf").FirstOrDefault()?.Value;
                NFSe.Prestador.InscricaoMunicipal = prestador?.Descendants(ns + "InscricaoMunicipal").FirstOrDefault()?.Value;
                NFSe.Prestador.RazaoSocial = prestadorServico?.Descendants(ns + "RazaoSocial").FirstOrDefault()?.Value;
                NFSe.Prestador.NomeFantasia = prestadorServico?.Descendants(ns + "NomeFantasia").FirstOrDefault()?.Value;
                var endereco = prestadorServico?.Descendants(ns + "Endereco").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (endereco != null)
                {
                    // The address block holds a child with the same name for the street.
                    // Descendants excludes the element itself, so this reads the inner one.
                    NFSe.Prestador.Endereco = endereco.Descendants(ns + "Endereco").FirstOrDefault()?.Value;
                    NFSe.Prestador.Numero = endereco.Descendants(ns + "Numero").FirstOrDefault()?.Value;
                    NFSe.Prestador.Bairro = endereco.Descendants(ns + "Bairro").FirstOrDefault()?.Value;
                    NFSe.Prestador.CodigoMunicipio = endereco.Descendants(ns + "CodigoMunicipio").FirstOrDefault()?.Value;
                    NFSe.Prestador.Uf = endereco.Descendants(ns + "Uf").FirstOrDefault()?.Value;
                    NFSe.Prestador.Cep = endereco.Descendants(ns + "Cep").FirstOrDefault()?.Value;
                }
                var contato = prestadorServico?.Descendants(ns + "Contato").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (contato != null)
                {
                    NFSe.Prestador.Telefone = contato.Descendants(ns + "Telefone").FirstOrDefault()?.Value;
                    NFSe.Prestador.Email = contato.Descendants(ns + "Email").FirstOrDefault()?.Value;
                }
                // Overwrites any emitter name already on NFSe with the one found here, which can
                // be null.
                NFSe.xNomeEmitente = NFSe.Prestador.RazaoSocial;
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds the service taker from the first TomadorServico element; with none, Tomador and
        /// the destination fields are left unset.
        /// </summary>
        private void GetTomador()
        {
            try
            {
                var tomadorServico = ArquivoXml.Descendants(ns + "TomadorServico").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (tomadorServico == null)
                {
                    return;
                }

                NFSe.Tomador = new nNFSeTomador();
                // The document number sits inside CpfCnpj under IdentificacaoTomador; a missing
                // level yields null Cnpj and Cpf.
                var identificacao = tomadorServico.Descendants(ns + "IdentificacaoTomador").Select(xmlLinq => xmlLinq).FirstOrDefault()
                    ?.Descendants(ns + "CpfCnpj").Select(xmlLinq => xmlLinq).FirstOrDefault();
                NFSe.Tomador.Cnpj = identificacao?.Descendants(ns + "Cnpj").FirstOrDefault()?.Value;
                NFSe.Tomador.Cpf = identificacao?.Descendants(ns + "Cpf").FirstOrDefault()?.Value;
                // Matches RazaoSocial at any depth under the taker element.
                NFSe.Tomador.RazaoSocial = tomadorServico.Descendants(ns + "RazaoSocial").FirstOrDefault()?.Value;
                var endereco = tomadorServico.Descendants(ns + "Endereco").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (endereco != null)
                {
                    NFSe.Tomador.Endereco = endereco.Descendants(ns + "Endereco").FirstOrDefault()?.Value;
                    NFSe.Tomador.Numero = endereco.Descendants(ns + "Numero").FirstOrDefault()?.Value;
                    NFSe.Tomador.Bairro = endereco.Descendants(ns + "Bairro").FirstOrDefault()?.Value;
                    NFSe.Tomador.CodigoMunicipio = endereco.Descendants(ns + "CodigoMunicipio").FirstOrDefault()?.Value;
                    NFSe.Tomador.Uf = endereco.Descendants(ns + "Uf").FirstOrDefault()?.Value;
                    NFSe.Tomador.Cep = endereco.Descendants(ns + "Cep").FirstOrDefault()?.Value;
                }
                var contato = tomadorServico.Descendants(ns + "Contato").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (contato != null)
                {
                    NFSe.Tomador.Telefone = contato.Descendants(ns + "Telefone").FirstOrDefault()?.Value;
                    NFSe.Tomador.Email = contato.Descendants(ns + "Email").FirstOrDefault()?.Value;
                }
                // Copies the taker name and state into the flat destination fields, including
                // nulls.
                NFSe.xNomeDestinatario = NFSe.Tomador.RazaoSocial;
                NFSe.xUFDestinatario = NFSe.Tomador.Uf;
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds the nested service object from the first Servico anywhere in the document; the
        /// flat service fields set by GetNFSe are left as they are.
        /// </summary>
        private void GetServico()
        {
            try
            {
                var servico = ArquivoXml.Descendants(ns + "Servico").Select(xmlLinq => xmlLinq).FirstOrDefault();
                if (servico == null)
                {
                    return;
                }

                NFSe.Servico = new nNFSeServico()
                {
                    Discriminacao = servico.Descendants(ns + "Discriminacao").FirstOrDefault()?.Value,
                    ItemListaServico = servico.Descendants(ns + "ItemListaServico").FirstOrDefault()?.Value,
                    CodigoCnae = servico.Descendants(ns + "CodigoCnae").FirstOrDefault()?.Value,
                    CodigoTributacaoMunicipio = servico.Descendants(ns + "CodigoTributacaoMunicipio").FirstOrDefault()?.Value,
                    CodigoMunicipio = servico.Descendants(ns + "CodigoMunicipio").FirstOrDefault()?.Value,
                    MunicipioIncidencia = servico.Descendants(ns + "MunicipioIncidencia").FirstOrDefault()?.Value,
                    IssRetido = servico.Descendants(ns + "IssRetido").FirstOrDefault()?.Value,
                    ResponsavelRetencao = servico.Descendants(ns + "ResponsavelRetencao").FirstOrDefault()?.Value,
                    ExigibilidadeIss = servico.Descendants(ns + "ExigibilidadeISS").FirstOrDefault()?.Value
                };
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Always creates Valores, even when neither values section exists, leaving its fields null
        /// in that case.
        /// </summary>
        private void GetValores()
        {
            try
            {
                // Only a Valores element that sits under a Servico element is matched.
                var valoresServico = ArquivoXml.Descendants(ns + "Servico").Descendants(ns + "Valores").Select(xmlLinq => xmlLinq).FirstOrDefault();
                var valoresNfse = ArquivoXml.Descendants(ns + "ValoresNfse").Select(xmlLinq => xmlLinq).FirstOrDefault();
                NFSe.Valores = new nNFSeValores();
                if (valoresServico != null)
                {
                    NFSe.Valores.ValorServicos = valoresServico.Descendants(ns + "ValorServicos").FirstOrDefault()?.Value;
                    NFSe.Valores.ValorDeducoes = valoresServico.Descendants(ns + "ValorDeducoes").FirstOrDefault()?.Value;
                    NFSe.Valores.ValorIr = valoresServico.Descendants(ns + "ValorIr").FirstOrDefault()?.Value;
                    NFSe.Valores.DescontoIncondicionado = valoresServico.Descendants(ns + "DescontoIncondicionado").FirstOrDefault()?.Value;
                    NFSe.Valores.DescontoCondicionado = valoresServico.Descendants(ns + "DescontoCondicionado").FirstOrDefault()?.Value;
                }
                if (valoresNfse != null)
                {
                    NFSe.Valores.BaseCalculo = valoresNfse.Descendants(ns + "BaseCalculo").FirstOrDefault()?.Value;
                    NFSe.Valores.Aliquota = valoresNfse.Descendants(ns + "Aliquota").FirstOrDefault()?.Value;
                    NFSe.Valores.ValorIss = valoresNfse.Descendants(ns + "ValorIss").FirstOrDefault()?.Value;
                    NFSe.Valores.ValorLiquidoNfse = valoresNfse.Descendants(ns + "ValorLiquidoNfse").FirstOrDefault()?.Value;
                }
                // Searched across the whole document, outside both values sections.
                NFSe.Valores.ValorCredito = ArquivoXml.Descendants(ns + "ValorCredito").FirstOrDefault()?.Value;
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Copies the description saved by GetNFSe into both additional-information fields and
        /// clears the fiscal note.
        /// </summary>
        private void GetInformacaoAdicional()
        {
            try
            {
                NFSe.InfAdic = natureza;
                NFSe.infCpl = natureza;
                NFSe.infAdFisco = null;
            }
            catch (Exception ex)
            {
                throw new Excessao(ex.Message + Environment.NewLine + "Natureza do Evento: " + MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
