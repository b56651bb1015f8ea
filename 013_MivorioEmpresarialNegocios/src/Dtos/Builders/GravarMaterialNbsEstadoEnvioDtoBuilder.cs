/*
 * Fluent builder for GravarMaterialNbsEstadoEnvioDto, which holds rates for an NBS material per
 * company, branch and state. The constructor takes over the given DTO or creates one. Every Set
 * method writes one property on it and returns this builder for chaining. Build returns that same
 * object, which GravarMaterialNbsEstadoEnvioDtoValidator can then check.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos.Builders
{
    public class GravarMaterialNbsEstadoEnvioDtoBuilder
    {
        /// <summary>
        /// Single shared target for all setters. Build does not copy it, so setters called after
        /// Build still change the returned object.
        /// </summary>
        private readonly GravarMaterialNbsEstadoEnvioDto _dto;

        /// <summary>
        /// A DTO passed in is modified in place, so a caller can load an existing record and change
        /// only some of its fields.
        /// </summary>
        public GravarMaterialNbsEstadoEnvioDtoBuilder(GravarMaterialNbsEstadoEnvioDto entidade = null)
        {
            _dto = entidade ?? new GravarMaterialNbsEstadoEnvioDto();
        }

        public GravarMaterialNbsEstadoEnvioDto Build()
        {
            return _dto;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetId(long id)
        {
            _dto.Id = id;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetCodigoMaterialNbs(int codigoMaterialNbs)
        {
            _dto.CodigoMaterialNbs = codigoMaterialNbs;
            return this;
        }

        /// <summary>
        /// Kept as text. The validator converts it with ToInt() and rejects results of 0 or less.
        /// </summary>
        public GravarMaterialNbsEstadoEnvioDtoBuilder SetNumeroMaterialNbs(string numeroMaterialNbs)
        {
            _dto.NumeroMaterialNbs = numeroMaterialNbs;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetCodigoEmpresa(int codigoEmpresa)
        {
            _dto.CodigoEmpresa = codigoEmpresa;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetCodigoFilial(int codigoFilial)
        {
            _dto.CodigoFilial = codigoFilial;
            return this;
        }

        /// <summary>
        /// The validator requires this code, CodigoEmpresa, CodigoFilial and CodigoMaterialNbs to
        /// be above 0. Skipping any of their setters leaves 0, which fails validation.
        /// </summary>
        public GravarMaterialNbsEstadoEnvioDtoBuilder SetCodigoEstado(int codigoEstado)
        {
            _dto.CodigoEstado = codigoEstado;
            return this;
        }

        /// <summary>
        /// The validator puts no rule on any of the four rates, so 0 or a negative value is
        /// accepted as given.
        /// </summary>
        public GravarMaterialNbsEstadoEnvioDtoBuilder SetAliquotaMunicipal(decimal aliquotaMunicipal)
        {
            _dto.AliquotaMunicipal = aliquotaMunicipal;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetAliquotaEstadual(decimal aliquotaEstadual)
        {
            _dto.AliquotaEstadual = aliquotaEstadual;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetAliquotaNacionalFederal(decimal aliquotaNacionalFederal)
        {
            _dto.AliquotaNacionalFederal = aliquotaNacionalFederal;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetAliquotaImportadosFederal(decimal aliquotaImportadosFederal)
        {
            _dto.AliquotaImportadosFederal = aliquotaImportadosFederal;
            return this;
        }

        /// <summary>
        /// If this setter or SetDataFim is never called, the date stays DateTime.MinValue, which
        /// the validator rejects.
        /// </summary>
        public GravarMaterialNbsEstadoEnvioDtoBuilder SetDataInicio(DateTime dataInicio)
        {
            _dto.DataInicio = dataInicio;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetDataFim(DateTime dataFim)
        {
            _dto.DataFim = dataFim;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetChave(string chave)
        {
            _dto.Chave = chave;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetVersao(string versao)
        {
            _dto.Versao = versao;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetFonte(string fonte)
        {
            _dto.Fonte = fonte;
            return this;
        }

        public GravarMaterialNbsEstadoEnvioDtoBuilder SetNumeroExportacao(int numeroExportacao)
        {
            _dto.NumeroExportacao = numeroExportacao;
            return this;
        }
    }
}
