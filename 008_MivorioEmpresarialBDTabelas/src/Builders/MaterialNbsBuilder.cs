/*
 * Fills in a MaterialNbs entity through chained calls. The constructor either wraps an entity the
 * caller passes or creates a new one, and each Set method writes one property on that same object
 * and returns the builder so the next call can follow. Build hands back the wrapped instance
 * itself, not a copy, so a Set call made after Build still changes the object already returned. No
 * setter checks its argument, and calling one twice keeps the last value.
 */
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;

namespace Mivorio.Empresarial.BD.Tabelas.Builders
{
    public class MaterialNbsBuilder
    {
        private readonly MaterialNbs _entidade;

        /// <summary>
        /// Passing an existing entity makes the builder edit that object in place, so the caller's
        /// reference sees every setter call; null or no argument makes the builder work on a new
        /// MaterialNbs instead.
        /// </summary>
        public MaterialNbsBuilder(MaterialNbs entidade = null)
        {
            _entidade = entidade ?? new MaterialNbs();
        }

        /// <summary>
        /// Repeated calls return the same reference, so two Build results are one object.
        /// </summary>
        public MaterialNbs Build()
        {
            return _entidade;
        }

        public MaterialNbsBuilder SetCodigo(int codigo)
        {
            _entidade.Codigo = codigo;
            return this;
        }

        public MaterialNbsBuilder SetNumeroNbs(string numeroNbs)
        {
            _entidade.NumeroNbs = numeroNbs;
            return this;
        }

        public MaterialNbsBuilder SetDescricaoNbs(string descricaoNbs)
        {
            _entidade.DescricaoNbs = descricaoNbs;
            return this;
        }

        public MaterialNbsBuilder SetDataCadastro(System.DateTime dataCadastro)
        {
            _entidade.DataCadastro = dataCadastro;
            return this;
        }

        public MaterialNbsBuilder SetCodigoUsuario(int codigoUsuario)
        {
            _entidade.CodigoUsuario = codigoUsuario;
            return this;
        }

        public MaterialNbsBuilder SetDataAtualizacao(System.DateTime dataAtualizacao)
        {
            _entidade.DataAtualizacao = dataAtualizacao;
            return this;
        }

        public MaterialNbsBuilder SetCodigoUsuarioAtualizou(int codigoUsuarioAtualizou)
        {
            _entidade.CodigoUsuarioAtualizou = codigoUsuarioAtualizou;
            return this;
        }

        /// <summary>
        /// Null is stored as is and clears any chapter code set earlier.
        /// </summary>
        public MaterialNbsBuilder SetCodigoCapitulo(int? codigoCapitulo)
        {
            _entidade.CodigoCapitulo = codigoCapitulo;
            return this;
        }

        public MaterialNbsBuilder SetDescricaoAliquota(string descricaoAliquota)
        {
            _entidade.DescricaoAliquota = descricaoAliquota;
            return this;
        }

        public MaterialNbsBuilder SetAliquotaTributosNotaFiscal(decimal aliquotaTributosNotaFiscal)
        {
            _entidade.AliquotaTributosNotaFiscal = aliquotaTributosNotaFiscal;
            return this;
        }

        public MaterialNbsBuilder SetAliquotaTributosNotaFiscalImportacao(decimal aliquotaTributosNotaFiscalImportacao)
        {
            _entidade.AliquotaTributosNotaFiscalImportacao = aliquotaTributosNotaFiscalImportacao;
            return this;
        }

    }
}
