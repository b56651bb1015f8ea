/*
 * Builds the transmission package for a single service invoice (NFS-e) of one company and branch.
 * GerarTransmissao loads the note and the provider with its contact and address, then
 * GerarNotasTrasmissao wraps them with certificate data and environment flags. GerarNota fills the
 * note's services, taker, payments with their installments, optional intermediary and optional
 * construction work. The branch configuration is read once in the constructor and shared by every
 * later call, so its settings drive the service query, the value text appended to descriptions and
 * the PIS/COFINS retention check.
 */
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Entities.Configuracoes.Enum;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao;
using Mivorio.Empresarial.Repositorio.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Materiais;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class NfseTransmissaoServico
    {
        #region Fields
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;

        private readonly NfseRepositorio _repositorioNfse;
        private readonly MaterialRepositorio _repositorioMaterial;
        private readonly EntidadeRepositorio _repositorioEntidade;

        private readonly X509Certificate2 _certificado;
        private readonly ConfiguracaoNfse _configuracao;
        private readonly CriptografiaServico _criptografiaServico;
        #endregion

        #region Constructors
        /// <summary>
        /// All three repositories wrap the same IRepositorioBase. The branch configuration is
        /// fetched here, so later changes to it are not seen by an existing instance.
        /// </summary>
        public NfseTransmissaoServico(IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial, X509Certificate2 certificado)
        {
            _repositorioNfse = new NfseRepositorio(repositorio);
            _repositorioMaterial = new MaterialRepositorio(repositorio);
            _repositorioEntidade = new EntidadeRepositorio(repositorio);

            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _certificado = certificado;
            _configuracao = _repositorioNfse.BuscarConfiguracao(codigoEmpresa, codigoFilial);
            _criptografiaServico = new CriptografiaServico();
        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns a package for the single note identified by codigoLancamento, scoped to the
        /// company and branch given at construction.
        /// </summary>
        public NotasTransmissao GerarTransmissao(int codigoLancamento)
        {
            Nfse nota = _repositorioNfse.BuscarNfse(codigoLancamento, _codigoEmpresa, _codigoFilial);
            EntidadeNfse prestador = _repositorioNfse.BuscarEntidadePrestador(_codigoEmpresa, _codigoFilial);
            prestador.Contato = _repositorioNfse.BuscarEntidadeContato(prestador.CodigoEntidade);
            prestador.Endereco = _repositorioNfse.BuscarEndereco(prestador.CodigoEntidade);
            return GerarNotasTrasmissao(nota, prestador);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The stored certificate password goes through Decifra and is used both as a package field
        /// and as the PFX export password. Homologacao is true only when the configured environment
        /// equals AmbienteNfse.Homologacao. The system default configuration is queried again on
        /// each call.
        /// </summary>
        private NotasTransmissao GerarNotasTrasmissao(Nfse nota, EntidadeNfse prestador)
        {
            var senhaCertificado = _criptografiaServico.Decifra(_configuracao.SenhaCertificado);

            NotasTransmissao notaTransmissao = new NotasTransmissao
            {
                Prestador = prestador,
                SenhaCertificado = senhaCertificado,
                CodigoIbgeCidade = nota.CodigoMunicipioPrestacaoServico,
                DescricaoMunicipio = nota.DescricaoMunicipioPrestacaoServico,
                NumeroLote = nota.NumeroLote,
                Homologacao = _configuracao.Ambiente == AmbienteNfse.Homologacao,
                Notas = new List<Nfse>
                {
                    GerarNota(nota)
                },
                GerarTagsReformaTributaria = _repositorioNfse.BuscarConfiguracaoPadraoSistema().UtilizaSchemasReformaTributaria,
                Senha = _configuracao.Senha
            };

            // With no certificate, the Certificado field is left unset. Otherwise it holds the PFX
            // export encoded as Base64.
            if (_certificado != null)
            {
                notaTransmissao.Certificado = Convert.ToBase64String(_certificado.Export(X509ContentType.Pfx, senhaCertificado));
            }

            return notaTransmissao;
        }

        /// <summary>
        /// Services must be loaded before the description and municipality steps that iterate them.
        /// The taker must be loaded before AjustarRetencaoPisCofins, which reads its
        /// CodigoEntidade.
        /// </summary>
        private Nfse GerarNota(Nfse nota)
        {
            nota.Servicos = _repositorioNfse.BuscarServicosNfse(nota.CodigoLancamento, _configuracao.UtilizaApi == 2, _configuracao.UtilizaApi == 4);
            ConcatenarValorDiscriminacao(nota.Servicos);
            ObterCidadeTributacaoServico(nota);

            nota.Tomador = _repositorioNfse.BuscarEntidadeTomador(nota.CodigoLancamento);
            nota.Tomador.Endereco = _repositorioNfse.BuscarEndereco(nota.Tomador.CodigoEntidade);
            nota.Tomador.Contato = _repositorioNfse.BuscarEntidadeContato(nota.Tomador.CodigoEntidade);
            nota.Tomador.Contato.Email = !string.IsNullOrWhiteSpace(nota.Tomador.Contato.Email) ? nota.Tomador.Contato.Email.Split(';').FirstOrDefault()?.Trim() ?? string.Empty : string.Empty;

            if (_configuracao.UtilizaApi == 4)
            {
                AjustarRetencaoPisCofins(nota);
            }

            nota.Pagamentos = GerarPagamentosNota(nota.CodigoLancamento);

            // Intermediary and construction work are optional. Their extra lookups and fields are
            // skipped when the query returns null.
            nota.IntermediarioServico = _repositorioNfse.BuscarEntidadeIntermediario(nota.CodigoLancamento);
            if (nota.IntermediarioServico != null)
            {
                nota.IntermediarioServico.Endereco = _repositorioNfse.BuscarEndereco(nota.IntermediarioServico.CodigoEntidade);
                nota.IntermediarioServico.Contato = _repositorioNfse.BuscarEntidadeContato(nota.IntermediarioServico.CodigoEntidade);
            }

            nota.Obra = _repositorioNfse.BuscarObraConstrucaoCivil(nota.CodigoLancamento);
            if (nota.Obra != null)
            {
                nota.Obra.IncricaoImobiliariaFiscal = _configuracao.NumeroInscricaoImobiliaria;
            }

            return nota;
        }

        /// <summary>
        /// Every service starts with RetemPisCofins false and is set true only when the material
        /// and the taker both retain PIS and COFINS. Both values must also reach the minimum. For
        /// example, with a minimum of 10, ValorPis 6.50 and ValorCofins 30 leave the flag false.
        /// </summary>
        private void AjustarRetencaoPisCofins(Nfse nota)
        {
            Imposto impostos = _repositorioNfse.BuscarConfiguracaoImpostos(_codigoEmpresa);

            Entities.Entidades.Entidade entidadeTomador = _repositorioEntidade.ObterEntidade(nota.Tomador.CodigoEntidade);
            nota.Servicos.ForEach(servico =>
            {
                servico.RetemPisCofins = false;
                Entities.Materiais.Material material = _repositorioMaterial.BuscarMaterial(servico.CodigoServico);

                if (material.RetemCofins && entidadeTomador.RetemCofins && material.RetemPis && entidadeTomador.RetemPis && servico.ValorPis >= impostos.ValorMinimoRetencaoPisCofinsCSLL && servico.ValorCofins >= impostos.ValorMinimoRetencaoPisCofinsCSLL)
                {
                    servico.RetemPisCofins = true;
                }
            });
        }

        private void ConcatenarValorDiscriminacao(List<ServicoNfse> servicos)
        {
            if (_configuracao.ConcatenarValorServicos)
            {
                servicos.ForEach(servico =>
                {
                    // Appends the value rounded to two decimals: 1500.456 gives "Consultoria
                    // R$1500.46", with the decimal separator of the current culture.
                    servico.Discriminacao += $" R${Math.Round(servico.ValorServico, 2)}";
                });
            }
        }

        private void ObterCidadeTributacaoServico(Nfse nota)
        {
            nota.Servicos.ForEach(servico =>
            {
                // Only services whose TributacaoIssqn equals 2 get their taxation municipality
                // overwritten. The same query is repeated for each such service.
                if (servico.TributacaoIssqn == 2)
                {
                    servico.CodigoMunicipioTributacaoServico = _repositorioNfse.BuscarCidadeTributacao(nota.CodigoLancamento, _codigoEmpresa, _codigoFilial);
                }
            });
        }

        private List<PagamentoNfse> GerarPagamentosNota(int codigoLancamento)
        {
            List<PagamentoNfse> pagamentos = _repositorioNfse.BuscarPagamentos(codigoLancamento);
            List<ParcelaNfse> parcelas = _repositorioNfse.BuscarParcelas(codigoLancamento);

            // Attaches to each payment the installments sharing its CodigoPagamento. A payment
            // without matches gets an empty list, and installments with no matching payment are
            // dropped.
            pagamentos.ForEach(x => x.Parcelas = parcelas.Where(y => y.CodigoPagamento == x.CodigoPagamento).ToList());

            return pagamentos;
        }
        #endregion

        #endregion
    }
}
