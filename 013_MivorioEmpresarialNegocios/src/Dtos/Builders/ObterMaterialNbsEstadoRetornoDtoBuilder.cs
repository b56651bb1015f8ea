/*
 * Builds an ObterMaterialNbsEstadoRetornoDto through chained setters. Each setter writes one
 * property of a single held instance and returns the builder. That instance is either passed to
 * the constructor or created there, and Build hands back the same object. Use it in this order:
 * construct, call any setters, then call Build; no value is checked or defaulted here.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos.Builders
{
    public class ObterMaterialNbsEstadoRetornoDtoBuilder
    {
        /// <summary>
        /// The single dto that every setter writes into. The reference cannot be reassigned after
        /// construction, but the object itself stays mutable.
        /// </summary>
        private readonly ObterMaterialNbsEstadoRetornoDto _dto;

        /// <summary>
        /// A null or omitted argument gives a fresh dto. A non-null one is not copied, so each
        /// setter then changes the caller's object in place.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDtoBuilder(ObterMaterialNbsEstadoRetornoDto entidade = null)
        {
            _dto = entidade ?? new ObterMaterialNbsEstadoRetornoDto();
        }

        /// <summary>
        /// Returns the held instance itself, so calling Build twice gives the same object, and
        /// setters called after Build still alter what was already returned.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDto Build()
        {
            return _dto;
        }

        /// <summary>
        /// Like every setter here, this assigns the value as given and returns this for chaining;
        /// calling it twice keeps only the last value.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDtoBuilder SetId(long id)
        {
            _dto.Id = id;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetCodigoEmpresa(int codigoEmpresa)
        {
            _dto.CodigoEmpresa = codigoEmpresa;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetNomeEmpresa(string nomeEmpresa)
        {
            _dto.NomeEmpresa = nomeEmpresa;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetCodigoFilial(int codigoFilial)
        {
            _dto.CodigoFilial = codigoFilial;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetNomeFilial(string nomeFilial)
        {
            _dto.NomeFilial = nomeFilial;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetCodigoNbs(int codigoNbs)
        {
            _dto.CodigoNbs = codigoNbs;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetNumeroNbs(string numeroNbs)
        {
            _dto.NumeroNbs = numeroNbs;
            return this;
        }

        /// <summary>
        /// Accepts null, which leaves the dto without a state code.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDtoBuilder SetCodigoEstado(int? codigoEstado)
        {
            _dto.CodigoEstado = codigoEstado;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetNomeEstado(string nomeEstado)
        {
            _dto.NomeEstado = nomeEstado;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetAliquotaNacionalFederal(decimal aliquotaNacionalFederal)
        {
            _dto.AliquotaNacionalFederal = aliquotaNacionalFederal;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetAliquotaImportadosFederal(decimal aliquotaImportadosFederal)
        {
            _dto.AliquotaImportadosFederal = aliquotaImportadosFederal;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetAliquotaEstadual(decimal aliquotaEstadual)
        {
            _dto.AliquotaEstadual = aliquotaEstadual;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetAliquotaMunicipal(decimal aliquotaMunicipal)
        {
            _dto.AliquotaMunicipal = aliquotaMunicipal;
            return this;
        }

        /// <summary>
        /// Both dates are nullable and stored independently; nothing checks that the start falls
        /// before the end.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDtoBuilder SetDataInicio(DateTime? dataInicio)
        {
            _dto.DataInicio = dataInicio;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetDataFim(DateTime? dataFim)
        {
            _dto.DataFim = dataFim;
            return this;
        }

        /// <summary>
        /// Chave, Versao and Fonte are stored exactly as passed, including null or empty strings.
        /// </summary>
        public ObterMaterialNbsEstadoRetornoDtoBuilder SetChave(string chave)
        {
            _dto.Chave = chave;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetVersao(string versao)
        {
            _dto.Versao = versao;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetFonte(string fonte)
        {
            _dto.Fonte = fonte;
            return this;
        }

        public ObterMaterialNbsEstadoRetornoDtoBuilder SetNumeroExportacao(int numeroExportacao)
        {
            _dto.NumeroExportacao = numeroExportacao;
            return this;
        }
    }
}
