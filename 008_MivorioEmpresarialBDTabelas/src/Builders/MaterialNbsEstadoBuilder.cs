/*
 * Assembles a MaterialNbsEstado entity through chained setters, each writing one property on a
 * single wrapped instance and returning the builder. The constructor adopts a caller-supplied
 * entity or creates a new one, and Build returns that same instance rather than a copy. A setter
 * call made after Build therefore still changes an object already handed out. The calls may come
 * in any order, and none checks its value.
 */
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.Builders
{
    public class MaterialNbsEstadoBuilder
    {
        private readonly MaterialNbsEstado _entidade;

        /// <summary>
        /// A supplied entity is changed in place, so the caller's own reference sees every setter
        /// call.
        /// </summary>
        public MaterialNbsEstadoBuilder(MaterialNbsEstado entidade = null)
        {
            _entidade = entidade ?? new MaterialNbsEstado();
        }

        public MaterialNbsEstado Build()
        {
            return _entidade;
        }

        public MaterialNbsEstadoBuilder SetId(long id)
        {
            _entidade.Id = id;
            return this;
        }

        public MaterialNbsEstadoBuilder SetCodigoEmpresa(int codigoEmpresa)
        {
            _entidade.CodigoEmpresa = codigoEmpresa;
            return this;
        }

        public MaterialNbsEstadoBuilder SetCodigoFilial(int codigoFilial)
        {
            _entidade.CodigoFilial = codigoFilial;
            return this;
        }

        /// <summary>
        /// CodigoNbs and NumeroNbs are set separately, and nothing here keeps the code and the
        /// number in agreement.
        /// </summary>
        public MaterialNbsEstadoBuilder SetCodigoNbs(int? codigoNbs)
        {
            _entidade.CodigoNbs = codigoNbs;
            return this;
        }

        public MaterialNbsEstadoBuilder SetNumeroNbs(string numeroNbs)
        {
            _entidade.NumeroNbs = numeroNbs;
            return this;
        }

        public MaterialNbsEstadoBuilder SetUf(string uf)
        {
            _entidade.Uf = uf;
            return this;
        }

        /// <summary>
        /// The four rate setters take nullable decimals, so passing null leaves a rate null rather
        /// than zero.
        /// </summary>
        public MaterialNbsEstadoBuilder SetAliquotaNacionalFederal(decimal? aliquotaNacionalFederal)
        {
            _entidade.AliquotaNacionalFederal = aliquotaNacionalFederal;
            return this;
        }

        public MaterialNbsEstadoBuilder SetAliquotaImportadosFederal(decimal? aliquotaImportadosFederal)
        {
            _entidade.AliquotaImportadosFederal = aliquotaImportadosFederal;
            return this;
        }

        public MaterialNbsEstadoBuilder SetAliquotaEstadual(decimal? aliquotaEstadual)
        {
            _entidade.AliquotaEstadual = aliquotaEstadual;
            return this;
        }

        public MaterialNbsEstadoBuilder SetAliquotaMunicipal(decimal? aliquotaMunicipal)
        {
            _entidade.AliquotaMunicipal = aliquotaMunicipal;
            return this;
        }

        /// <summary>
        /// Start and end dates are set independently: no check keeps DataInicio before DataFim, and
        /// null is stored as given.
        /// </summary>
        public MaterialNbsEstadoBuilder SetDataInicio(DateTime? dataInicio)
        {
            _entidade.DataInicio = dataInicio;
            return this;
        }

        public MaterialNbsEstadoBuilder SetDataFim(DateTime? dataFim)
        {
            _entidade.DataFim = dataFim;
            return this;
        }

        public MaterialNbsEstadoBuilder SetChave(string chave)
        {
            _entidade.Chave = chave;
            return this;
        }

        public MaterialNbsEstadoBuilder SetVersao(string versao)
        {
            _entidade.Versao = versao;
            return this;
        }

        public MaterialNbsEstadoBuilder SetFonte(string fonte)
        {
            _entidade.Fonte = fonte;
            return this;
        }

        /// <summary>
        /// Unlike SetCodigoNbs, this setter takes a plain int and so cannot pass null.
        /// </summary>
        public MaterialNbsEstadoBuilder SetNumeroExportacao(int numeroExportacao)
        {
            _entidade.NumeroExportacao = numeroExportacao;
            return this;
        }

    }
}
