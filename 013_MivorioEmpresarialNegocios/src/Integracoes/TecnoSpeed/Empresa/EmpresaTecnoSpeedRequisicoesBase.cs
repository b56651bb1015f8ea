/*
 * Holds the shared state for company requests to TecnoSpeed and maps local records into the
 * company DTO tree the service expects. The constructor resolves the branch entity, the NFS-e
 * configuration and the environment once. The Popular methods then nest: PopularEmpresaDTo calls
 * the address, phone and NFS-e builders, and the NFS-e builder in turn builds the RPS numbering
 * and city-hall login. Subclasses supply the company record and default series on each call.
 */
using IntegradorTerceiroDocFiscal;
using IntegradorTerceiroDocFiscal.DTos.Nfse;
using IntegradorTerceiroDocFiscal.Enums;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using IMetodos = IntegradorTerceiroDocFiscal.Entidades.Interfaces.IMetodosEmpresa;
using DadosTomadorTecnoBase = Mivorio.Empresarial.BD.Tabelas.TecnoSpeedIntegracao;
using System;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Empresa
{
    public class EmpresaTecnoSpeedRequisicoesBase
    {
        protected readonly IMetodos _requisicoesEmpresa;
        protected readonly ConfiguracaoNfse _configuracaoNfse;
        protected readonly NfseRepositorio _repositorioNfse;
        protected readonly BuscaEntidadeServico _buscaEntidadeServico;
        protected readonly BuscaFilialServico _buscaFilialServico;
        protected readonly int _codigoEmpresa;
        protected readonly int _codigoFilial;
        protected readonly AmbienteEnum _ambiente;
        protected readonly Entidade _entidade;
        protected readonly string _cnpj;
        protected readonly BuscaFaturamentoServico _buscaFaturamentoServico;

        public EmpresaTecnoSpeedRequisicoesBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto, AmbienteEnum ambiente)
        {
            this._codigoEmpresa = codigoEmpresa;
            this._codigoFilial = codigoFilial;

            this._buscaFaturamentoServico = new BuscaFaturamentoServico(contexto);
            this._buscaEntidadeServico = new BuscaEntidadeServico(contexto);
            this._buscaFilialServico = new BuscaFilialServico(contexto);

            // Needs _buscaEntidadeServico to exist first. The resulting entity supplies the
            // CPF/CNPJ, names, phone and e-mail for every DTO built later.
            this._entidade = this._buscaEntidadeServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);

            this._requisicoesEmpresa = (new IntegradorDocFiscal().CriarTecnoSpeedEmpresaRequisicao(ambiente, "TECNOSPEED_TOKEN_PLACEHOLDER"));

            this._repositorioNfse = new NfseRepositorio(repositorioBase);

            this._ambiente = ambiente;
            // Read once here. The certificate code and city-hall credentials in every later DTO
            // come from this snapshot.
            this._configuracaoNfse = this._repositorioNfse.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);
        }

        /// <summary>
        /// Only regime code 1 marks the company as Simples Nacional, and the same raw code is sent
        /// as both RegimeTributario and RegimeTributarioEspecial. For example, RegimeTributacao 3
        /// gives SimplesNacional false and 3 in both fields. Incentive flags are always false. The
        /// address is fetched through the entity's Codigo, so each build performs a separate
        /// lookup.
        /// </summary>
        protected IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa.EmpresaDTo
            PopularEmpresaDTo(Entidade entidade, BD.Tabelas.Empresa empresa, SerieNota serieNota)
            => new()
            {
                CpfCnpj = entidade.NumeroCPFCNPJSemFormatacao,
                InscricaoMunicipal = entidade.InscricaoMunicipal,
                InscricaoEstadual = entidade.InscricaoEstadual,
                RazaoSocial = entidade.Nome,
                NomeFantasia = entidade.NomeFantasia,
                Certificado = _configuracaoNfse.CodigoCertificadoTecnoSpeed,
                SimplesNacional = empresa.RegimeTributacao == 1,
                RegimeTributario = empresa.RegimeTributacao,
                IncentivoFiscal = false,
                IncentivadorCultural = false,
                RegimeTributarioEspecial = empresa.RegimeTributacao,
                Endereco = PopularEnderecoDTo(_buscaEntidadeServico.BuscarDadosTomadorTecnoSpeed(entidade.Codigo)),
                Telefone = PopularTelefoneDTo(entidade),
                Email = entidade.Email,
                Nfse = PopularNfseEmpresaDTo(empresa, serieNota)
            };

        /// <summary>
        /// Strips hyphens from the phone, so "3333-4444" becomes "33334444". Telefone has to be
        /// non-null because Replace is called on it.
        /// </summary>
        protected TelefoneDTo PopularTelefoneDTo(Entidade tomador)
            => new()
            {
                Ddd = tomador.NumeroDdd,
                Numero = tomador.Telefone.Replace("-", "")
            };

        /// <summary>
        /// The company's NFS-e service is always sent as active, with contract type 0.
        /// </summary>
        protected IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa.NfseEmpresaDTo
            PopularNfseEmpresaDTo(BD.Tabelas.Empresa empresa, SerieNota serieNota)
            => new()
            {
                Ativo = true,
                Config = PopularNfseConfigDTo(empresa, serieNota),
                TipoContrato = 0
            };

        /// <summary>
        /// Producao is true only for AmbienteEnum.Producao and false for any other environment.
        /// E-mail sending is switched on and automatic IBPT calculation off for every company.
        /// </summary>
        protected
            IntegradorTerceiroDocFiscal.Entidades.DTos.Nfse.NfseConfigDTo PopularNfseConfigDTo(BD.Tabelas.Empresa empresa, SerieNota serieNota)
            => new()
            {
                Producao = (_ambiente == AmbienteEnum.Producao),
                Rps = PopularEmpresaRpsDTo(serieNota),
                Prefeitura = PopularPrefeituraDTo(empresa),
                Email = new()
                {
                    Envio = true,
                },
                CalculoAutomaticoIbpt = new()
                {
                    Ativo = false
                }

            };

        /// <summary>
        /// NumeracaoAutomatica is always true, with numbering seeded from the single entry built
        /// below. The batch number comes from the series record.
        /// </summary>
        protected IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa.RpsDTo PopularEmpresaRpsDTo(SerieNota serieNota)
            => new()
            {
                Lote = serieNota.NumeroLoteNfse,
                Numeracao = PopularRpsNumeracaoDTo(serieNota),
                NumeracaoAutomatica = true
            };

        protected IntegradorTerceiroDocFiscal.Entidades.DTos.Empresa.RpsNumeracaoDTo[]
            PopularRpsNumeracaoDTo(SerieNota serieNota)
            => new IntegradorTerceiroDocFiscal.Entidades.
                DTos.Empresa.RpsNumeracaoDTo[] {
                    new () {
                        // Seeds numbering with the series' last note number and its series number;
                        // exactly one numbering entry is sent.
                        Numero = serieNota.NumeroUltimaNota,
                        Serie = serieNota.NumeroSerie
                    }
            };

        /// <summary>
        /// Login and password are sent as stored in the configuration, without the decryption
        /// applied to the certificate password. DataInicio is the local date at build time in
        /// yyyy-MM-dd form, so it changes from one day to the next.
        /// </summary>
        protected IntegradorTerceiroDocFiscal.Entidades.DTos.Nfse.PrefeituraDTo
            PopularPrefeituraDTo(BD.Tabelas.Empresa empresa)
            => new()
            {
                Login = _configuracaoNfse.ChaveNfse,
                Senha = _configuracaoNfse.Senha,
                DataInicio = DateTime.Now.ToString("yyyy-MM-dd")
            };

        /// <summary>
        /// Maps the tomador address record. CEP loses its hyphen, so "12345-678" becomes
        /// "12345678", and the city code is the record's CodigoRais as text. Enum.GetName turns the
        /// street and district type codes into enum member names, and returns null for codes the
        /// enums don't define. Country code and name are fixed values.
        /// </summary>
        protected
            IntegradorTerceiroDocFiscal.Entidades.DTos.Tomador.EnderecoTomadorDTo
            PopularEnderecoDTo(DadosTomadorTecnoBase.DadosTomadorTecnoSpeed dadosTomadorTecnoSpeed)
            => new()
            {
                Bairro = dadosTomadorTecnoSpeed.Tomador.Bairro,
                Cep = dadosTomadorTecnoSpeed.Tomador.CEP.Replace("-",""),
                CodigoCidade = dadosTomadorTecnoSpeed.CodigoRais.ToString(),
                Estado = dadosTomadorTecnoSpeed.Estado,
                Logradouro = dadosTomadorTecnoSpeed.Tomador.Endereco,
                Numero = dadosTomadorTecnoSpeed.Tomador.NumeroEndereco.ToString() ?? "",
                TipoLogradouro =
                    Enum.GetName(typeof(TipoLogradouroNFSe),
                    dadosTomadorTecnoSpeed.Tomador.TipoLogradouro),
                TipoBairro =
                    Enum.GetName(typeof(TipoBairroNFSe),
                    dadosTomadorTecnoSpeed.Tomador.TipoBairro),
                CodigoPais = "1058",
                Complemento = dadosTomadorTecnoSpeed.Tomador.ComplementoEntrega,
                DescricaoCidade = dadosTomadorTecnoSpeed.DescricaoCidade,
                DescricaoPais = "Brasil"
            };
    }
}
