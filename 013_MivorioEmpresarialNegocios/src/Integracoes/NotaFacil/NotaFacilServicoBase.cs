/*
 * Builds the NotaFacil API payload for a service invoice from the system's own NFS-e data. The
 * constructor loads the branch's NFS-e configuration through NfseRepositorio and creates the API
 * client from it, so every later method depends on that configuration being present.
 * MontarNotaFiscal reads the first note of a NotasTransmissao and calls the private builders for
 * client, totals, civil construction, taxes, items, description and place of service. The client,
 * issuer and service-place builders look up the municipality through the NotaFacil API and send
 * the returned city Id, not the municipal code. MontarEmpresaEnvio and MontarCertificadoEnvio
 * build the issuer and certificate payloads separately for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Api;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Certificado;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Cidade;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa;
using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.NotaFiscal;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;

namespace Mivorio.Empresarial.Negocios.Integracoes.NotaFacil
{
    /// <summary>
    /// Holds state fixed per company and branch at construction; subclasses call the protected
    /// builders and reuse the same configuration and API client.
    /// </summary>
    public class NotaFacilServicoBase
    {
        /// <summary>
        /// Read once per application domain from the UrlApiNotaFacil app setting, with a built-in
        /// fallback when the key is absent; because the field is static, changing the setting takes
        /// effect only after a restart.
        /// </summary>
        private static readonly string _urlBase = System.Configuration.ConfigurationManager.AppSettings["UrlApiNotaFacil"] ?? "https://api.notafacil.io/v1";
        protected readonly ApiNotaFacil _apiNotaFacil;
        /// <summary>
        /// Not readonly, but _apiNotaFacil keeps the IdEmpresaNotaFacil it was created with, so
        /// replacing this object later does not change the client's company Id.
        /// </summary>
        protected Entities.Configuracoes.ConfiguracaoNfse _configuracaoNfse;
        protected NfseRepositorio _nfseRepositorio;
        protected FilialRepositorio _filialRepositorio;
        protected readonly int _codigoEmpresa;
        protected readonly int _codigoFilial;
        
        
        public NotaFacilServicoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial)
        {
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _nfseRepositorio = new NfseRepositorio(repositorioBase);
            _filialRepositorio = new FilialRepositorio(repositorioBase);
            // The configuration must exist for this company and branch; if BuscarConfiguracao
            // returns null, the next line throws a NullReferenceException when it reads
            // IdEmpresaNotaFacil.
            _configuracaoNfse = _nfseRepositorio.BuscarConfiguracao(codigoEmpresa, codigoFilial);
            _apiNotaFacil = new ApiNotaFacil(_urlBase, _configuracaoNfse.IdEmpresaNotaFacil);
        }
        private CidadeRetorno ObterDadosCidadeApi(string codigoMunicipio)
        {
            // Callers read DadosCidade[0] without checking its length, so a municipality the API
            // does not return makes them throw an IndexOutOfRangeException or
            // NullReferenceException.
            return _apiNotaFacil.ObterDadosCidade(codigoMunicipio, _configuracaoNfse.IdEmpresaNotaFacil);
        }
        
        private NotaFiscalTotal MontarTotaisNotaFiscal(Nfse nota)
        {
            // Example: services of 100 and 50, with item discounts of 10 and 0 and a prorated
            // discount of 5 on each, give ValorServico 150 and ValorIncondicional 10 + 0 + 5 + 5 =
            // 20.
            return new NotaFiscalTotal
            {
                ValorServico = nota.Servicos.Sum(s => s.ValorServico),
                BaseCalculo = nota.Servicos.Sum(s => s.BaseCalculo),
                ValorDeducoes = nota.Servicos.Sum(s => s.ValorDeducoes),
                ValorIncondicional = nota.Servicos.Sum(s => s.ValorDescontoItem) + nota.Servicos.Sum(s => s.ValorDescontoRateado)
            };
        }

        private ConstrucaoCivil MontarConstrucaoCivil(int codigoLancamento)
        {
            ConstrucaoCivil construcaoCivil = _nfseRepositorio.ObterConstrucaoCivil(codigoLancamento);

            // The null-conditional check covers two cases: no record from the repository, and a
            // record without CodigoArt. In both, the payload's ConstrucaoCivil stays null.
            if (construcaoCivil?.CodigoArt == null)
            {
                return null;
            }

            return construcaoCivil;
        }
        
        /// <summary>
        /// Tax values are summed across all services. Rates always come from the first service, and
        /// Reter is true when any service has a retained amount above zero. An empty service list
        /// makes FirstOrDefault return null and throws here.
        /// </summary>
        private IEnumerable<NotaFiscalImposto> RetornarImpostosNotaFiscal(Nfse nota, int codigoMunicipioNota)
        {
            NotaFiscalImposto[] impostos =
            {
                new NotaFiscalImposto
                {
                    // Each entry sums its value across every service. Example: ISS retained
                    // amounts of 0 and 3 on two services sum to 3, so ISS is sent with Reter true.
                    Tipo = "COFINS",
                    Valor = nota.Servicos.Sum(x => x.ValorCofins),
                    Aliquota = nota.Servicos.FirstOrDefault().AliquotaCofins,
                    Reter = nota.Servicos.Sum(s => s.ValorCofinsRetido) > 0
                },
                new NotaFiscalImposto
                {
                    Tipo = "PIS",
                    Valor = nota.Servicos.Sum(x => x.ValorPis),
                    Aliquota = nota.Servicos.FirstOrDefault().AliquotaPis,
                    Reter = nota.Servicos.Sum(s => s.ValorPisRetido) > 0
                },
                new NotaFiscalImposto
                {
                    Tipo = "CSLL",
                    Valor = nota.Servicos.Sum(x => x.ValorCsll),
                    Aliquota = nota.Servicos.FirstOrDefault().AliquotaCsll,
                    Reter = nota.Servicos.Sum(s => s.ValorCsllRetido) > 0
                },
                new NotaFiscalImposto
                {
                    Tipo = "INSS",
                    Valor = nota.Servicos.Sum(x => x.ValorInss),
                    Aliquota = nota.Servicos.FirstOrDefault().AliquotaInss,
                    Reter = nota.Servicos.Sum(s => s.ValorInssRetido) > 0
                },
                new NotaFiscalImposto
                {
                    Tipo = "IR",
                    Valor = nota.Servicos.Sum(x => x.ValorIr),
                    Aliquota = nota.Servicos.FirstOrDefault().AliquotaIr,
                    Reter = nota.Servicos.Sum(s => s.ValorIrRetido) > 0
                },
                new NotaFiscalImposto
                {
                    Tipo = "ISS",
                    Valor = nota.Servicos.Sum(x => x.ValorIss),
                    Aliquota = nota.Servicos.FirstOrDefault().Aliquota,
                    Reter = nota.Servicos.Sum(s => s.ValorIssRetido) > 0

                }

            };
            return impostos;
        }

        /// <summary>
        /// Returns true only for municipality 4115200, and only when ConcatenarServicos is off in
        /// the configuration. Item grouping depends on this result.
        /// </summary>
        private bool ValidarCodigoIbgeConcatenarServicos(int codigoMunicipioNota)
        {
            if (_configuracaoNfse.ConcatenarServicos)
            {
                return false;
            }
            if (codigoMunicipioNota == 4115200)
            {
                return true;
            }

            return false;
        }
        private string ObterLocalPrestacaoServico(int naturezaOperacao, long codigoCidadeServico, int codigoCidadeCliente)
        {
            // Any natureza other than 1 or 2, for example 3, falls through to "0" at the end, the
            // same code as natureza 1. The long/int comparison below widens the int, so codes
            // compare by numeric value.
            if (naturezaOperacao == 1)
            {
                return "0";
            }
            //se a cidade do cliente for diferente da do servico retorna 1 (fora do estado), se forem iguias retorna 9(fora pais)
            if (naturezaOperacao == 2 && codigoCidadeCliente != codigoCidadeServico)
            {
                return "1";
            }

            if (naturezaOperacao == 2)
            {
                return "9";
            }

            return "0";
        }
        private decimal ObterValorLiquido(Nfse nota)
        {
            // Gross value minus item and prorated discounts, the same discount figure used for
            // ValorIncondicional; ValorDeducoes is not subtracted. With the totals example above
            // this gives 150 - 20 = 130.
            return (nota.Servicos.Sum(s => s.ValorServico)) -
                   (nota.Servicos.Sum(s => s.ValorDescontoItem) + nota.Servicos.Sum(s => s.ValorDescontoRateado));
        }
        private long? ObterMunicipioPrestacaoServico(NotasTransmissao nota)
        {
            // Uses the same arguments as TipoLocalPrestacaoServico in MontarNotaFiscal, so the
            // extra API lookup runs only when that type is "9". The lookup uses
            // CodigoMunicipioPrestacaoServico rather than CodigoMunicipio; in every other case
            // CodigoCidade is sent as null.
            var localPrestacaoServico = ObterLocalPrestacaoServico(nota.Notas[0].NaturezaOperacao, nota.Notas[0].Servicos.FirstOrDefault().CodigoMunicipio,
                nota.Notas[0].Tomador.CodigoMunicipio);
            //Caso a nota seja fora do pais, monta os dados da cidade da nota
            if (localPrestacaoServico == "9")
            {
                //pesquisa a cidade no lambadades com base no IBGE
                CidadeRetorno cidadeRetorno = ObterDadosCidadeApi(nota.Notas[0].Servicos.FirstOrDefault().CodigoMunicipioPrestacaoServico.ToString());

                //no campo ID da cidade deve ser passado o codigo da cidade no Lambadades, não o código do IBGE
                return cidadeRetorno.DadosCidade[0].Id;
            }

            return null;
        }
        protected Cliente MontarCliente(EntidadeNfse tomador)
        {
            // Each client build makes one API call, and the tomador's Endereco and Contato must be
            // non-null for the initializer below.
            CidadeRetorno cidadeRetornoTomador = ObterDadosCidadeApi(tomador.CodigoMunicipio.ToString());

            // TipoCliente strips dots, dashes and slashes, then checks the length:
            // "123.456.789-01" becomes 11 characters, which gives "PF", while "12.345.678/0001-90"
            // becomes 14, which gives "PJ". The stored CpfCnpj is sent unstripped.
            var cliente = new Cliente
            {
                //passa o ID da cidade no Lambadades para pesquisar os dados na API deles
                Endereco = new Endereco
                {
                    Id = cidadeRetornoTomador.DadosCidade[0].Id,
                    Bairro = tomador.Endereco.Bairro,
                    Cep = tomador.Endereco.Cep,
                    Logradouro = tomador.Endereco.Logradouro,
                    Numero = tomador.Endereco.Numero.ToString(),
                },
                Telefone = new Telefone
                {
                    Ddd = tomador.Contato.TelefoneDdd,
                    Numero = tomador.Contato.Telefone
                },
                NomeRazaoSocial = tomador.RazaoSocial,
                NomeFantasia = tomador.Fantasia,
                CpfCnpj = tomador.CpfCnpj,
                Email = tomador.Contato.Email,
                InscricaoMunicipal = tomador.InscricaoMunicipal,
                TipoCliente = tomador.CpfCnpj.ToString().Replace(".", "").Replace("-", "").Replace("/", "").Length <= 11 ? "PF" : "PJ"
            };

            return cliente;
        }

        protected EmpresaEnvio MontarEmpresaEnvio()
        {
            // The issuer document is reduced to digits before sending; a null CnpjCpf from the
            // repository would throw here.
            EmpresaEnvio empresa = _nfseRepositorio.ObterDadosEmpresaConfiguracao(_configuracaoNfse.Codigo);
            empresa.CnpjCpf = empresa.CnpjCpf.Replace("-", "").Replace(".", "").Replace("/", "");

            // The issuer's city record supplies both the address Id and the telephone area code,
            // so a single lookup serves the lines below.
            CidadeRetorno cidadeRetornoEmitente = ObterDadosCidadeApi(empresa.CodigoMunicipio);

            // Endereco must be assigned before its Id is set on the next line; reversing the two
            // would either throw or lose the Id when the repository's address object replaces it.
            empresa.Endereco = _nfseRepositorio.ObterEndereco(_configuracaoNfse.Codigo);

            empresa.Endereco.Id = cidadeRetornoEmitente.DadosCidade[0].Id;

            empresa.Telefone = new Telefone
            {
                Ddd = cidadeRetornoEmitente.DadosCidade[0].Ddd,
                Numero = _nfseRepositorio.ObterTelefone(_configuracaoNfse.Codigo)
            };

            // All four repository reads use the configuration's Codigo, not the company or branch
            // codes passed to the constructor.
            empresa.Configuracoes = _nfseRepositorio.ObterConfiguracoesEmpresaEnvio(_configuracaoNfse.Codigo);
            return empresa;
        }

        protected CertificadoEnvio MontarCertificadoEnvio(System.Security.Cryptography.X509Certificates.X509Certificate2 certificado)
        {
            // The stored certificate password is decrypted twice. The plain text protects the PFX
            // export and is also sent as Senha, so the receiver can open the Base64 PFX with it.
            var criptografiaServico = new CriptografiaServico();
            
            var certificadoEnvio = new CertificadoEnvio
            {
                Certificado = System.Convert.ToBase64String(certificado.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Pfx, criptografiaServico.Decifra(_configuracaoNfse.SenhaCertificado))),
                Senha = criptografiaServico.Decifra(_configuracaoNfse.SenhaCertificado),
            };
            return certificadoEnvio;
        }
        /// <summary>
        /// Only the first note in NotasTransmissao is used. Most per-invoice fields such as
        /// activity, CNAE and observations come from the first service. ValorTotalBruto and
        /// ValorTotalLiquido cover all services.
        /// </summary>
        protected NotaFiscalEnvio MontarNotaFiscal(NotasTransmissao nota)
        {
            // Member initializers run in written order, so the client API lookup happens first and
            // the service-place lookup last; an exception in any builder aborts the whole payload.
            // NumeracaoRps requires a numeric NumeroRps, and DataRetroativa becomes an empty
            // string when ValidarDataRetroativa returns null, because a null Nullable<DateTime>
            // gives "" from ToString.
            var notaFiscalEnvio = new NotaFiscalEnvio
            {
                Cliente = MontarCliente(nota.Notas[0].Tomador),
                NotaFiscalTotal = MontarTotaisNotaFiscal(nota.Notas[0]),
                ConstrucaoCivil = MontarConstrucaoCivil(nota.Notas[0].CodigoLancamento),
                NotaFiscalImpostos = RetornarImpostosNotaFiscal(nota.Notas[0], System.Convert.ToInt32(nota.CodigoIbgeCidade)),
                NumeracaoRps = System.Convert.ToInt32(nota.Notas[0].NumeroRps),
                RegimeTributacao = nota.Notas[0].OptanteSimplesNacional,
                RegimeEspecialTributacao = nota.Notas[0].RegimeEspecialTributacao,
                NaturezaOperacao = nota.Notas[0].NaturezaOperacao,
                NfsItens = ValidarGerarItensSeparados(nota),
                DescricaoServico = ObterDescricaoServico(nota.Notas[0].Servicos, nota) + " " + nota.Notas[0].Servicos.FirstOrDefault().Observacoes,
                CodigoAtividade = nota.Notas[0].Servicos.FirstOrDefault().ItemListaServico,
                CodigoCnae = nota.Notas[0].Servicos.FirstOrDefault().CodigoCnae.Replace("-", "").Replace("/", ""),
                CodigoTributacaoMunicipal = nota.Notas[0].Servicos.FirstOrDefault().CodigoTributacaoMunicipio,
                ValorTotalBruto = nota.Notas[0].Servicos.Sum(s => s.ValorServico),
                ValorTotalLiquido = ObterValorLiquido(nota.Notas[0]),
                Ambiente = _configuracaoNfse.Ambiente == Entities.Configuracoes.Enum.AmbienteNfse.Producao,
                Serie = nota.Notas[0].Serie,
                DataRetroativa = ValidarDataRetroativa(nota.Notas[0]).ToString(),
                ObservacaoServico = nota.Notas[0].Servicos.FirstOrDefault().Observacoes,
                TipoLocalPrestacaoServico = ObterLocalPrestacaoServico(nota.Notas[0].NaturezaOperacao, nota.Notas[0].Servicos.FirstOrDefault().CodigoMunicipio,
                    nota.Notas[0].Tomador.CodigoMunicipio),
                CodigoCidade = ObterMunicipioPrestacaoServico(nota)
            };
            return notaFiscalEnvio;
        }

        private string ObterDescricaoServico(List<ServicoNfse> servicos, NotasTransmissao nota)
        {
            // Example: services "A" with observation "x" and "B" with observation "y" give "A - x,
            // B - y" for this code and "A, B" for any other; MontarNotaFiscal then appends a space
            // and the first service's observation.
            if (nota.CodigoIbgeCidade == "3304557")
            {
                return string.Join(", ", servicos.Select(x => x.DescricaoServico + " - " + x.Observacoes));
            }
            return string.Join(", ", servicos.Select(x => x.DescricaoServico));
        }

        private List<NfseItens> ValidarGerarItensSeparados(NotasTransmissao nota)
        {
            List<NfseItens> listaItens = new List<NfseItens>();
            // The grouped path is taken only when ValidarCodigoIbgeConcatenarServicos is true;
            // otherwise each service becomes its own item.
            if (ValidarCodigoIbgeConcatenarServicos(System.Convert.ToInt32(nota.CodigoIbgeCidade)))
            {
                // Groups by ItemListaServico and merges each group through the list overload of
                // MontarNovoItem. Example: three services with codes 1, 1 and 2 produce two items.
                nota.Notas[0].Servicos
                    .GroupBy(s => s.ItemListaServico)
                    .ToList()
                    .ForEach(grupo => listaItens.Add(MontarNovoItem(grupo.ToList())));
            }
            else
            {
                nota.Notas[0].Servicos.ForEach(x => listaItens.Add(MontarNovoItem(x)));
            }            

            // An empty service list yields null rather than an empty list, so NfsItens is then
            // sent as null.
            if (listaItens.Count > 0)
            {
                return listaItens;
            }

            return null;
        }
        
        
        private DateTime? ValidarDataRetroativa(Nfse nfse)
        {
            // The series is looked up by its number alone; the competence date is sent only when
            // that series allows retroactive entry, and an unknown series sends no date.
            var serieNota = _filialRepositorio.ObterSerieNotaPorNumeroSerie(nfse.Serie);
            if (serieNota != null && serieNota.DigitacaoRetroativa)
            {
                return nfse.DataCompetencia;
            }
            return null;
        }
        private NfseItens MontarNovoItem(ServicoNfse servico)
        {
            // Codes are cut to 25 characters and descriptions to 255. ValorUnitario is gross and
            // ValorTotal is net: ValorServico 100, Quantidade 4, discounts 10 and 5 give
            // ValorUnitario 25 and ValorTotal 85, so unit times quantity can exceed the total.
            return new NfseItens
            {
                CodigoAtividade = servico.ItemListaServico.Length > 25 ? servico.ItemListaServico.Substring(0,25) : servico.ItemListaServico,
                DescricaoAtividade = servico.DescricaoAtividade.Length > 255 ? servico.DescricaoAtividade.Substring(0,255) : servico.DescricaoAtividade,
                Quantidade = servico.Quantidade,
                ValorUnitario = servico.ValorServico / servico.Quantidade,
                ValorIss = servico.ValorIss,
                ValorTotal = servico.ValorServico - servico.ValorDescontoItem - servico.ValorDescontoRateado
            };
        }
        private NfseItens MontarNovoItem(List<ServicoNfse> servicos)
        {
            // Code and description come from the group's first service, and the unit value is
            // total value over total quantity. Example: 2 units for 100 and 3 units for 50 give
            // Quantidade 5 and ValorUnitario 150 / 5 = 30.
            return new NfseItens
            {
                CodigoAtividade = servicos[0].ItemListaServico.Length > 25 ? servicos[0].ItemListaServico.Substring(0,25) : servicos[0].ItemListaServico,
                DescricaoAtividade = servicos[0].DescricaoAtividade.Length > 255 ? servicos[0].DescricaoAtividade.Substring(0,255) : servicos[0].DescricaoAtividade,
                Quantidade = servicos.Sum(s => s.Quantidade),
                ValorUnitario = servicos.Sum(s => s.ValorServico) / servicos.Sum(s => s.Quantidade),
                ValorIss = servicos.Sum(s => s.ValorIss),
                ValorTotal = servicos.Sum(s => s.ValorServico - s.ValorDescontoItem - s.ValorDescontoRateado)
            };
        }
        
        
    }
}
