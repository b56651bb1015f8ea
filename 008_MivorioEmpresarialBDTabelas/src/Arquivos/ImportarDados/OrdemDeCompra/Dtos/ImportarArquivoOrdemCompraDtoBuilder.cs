/*
 * Builds the import settings from raw screen input, parsing the numeric codes from text and
 * collecting one message per failing field instead of stopping at the first. Each Definir call
 * fills the shared DTO and may record an error under that field's key, and Build then either
 * returns the DTO or throws with every collected message. Only the setters that were called are
 * checked: a field never set keeps its default of 0 and adds no error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.BD.Tabelas.Arquivos.ImportarDados.OrdemDeCompra.Dtos
{
    public class ImportarArquivoOrdemCompraDtoBuilder
    {
        private readonly ImportarArquivoOrdemCompraDto _dto = new ImportarArquivoOrdemCompraDto();
        /// <summary>
        /// Keyed by DTO property name, so a second failure for the same field replaces its message
        /// rather than adding one, and a later valid value for that field does not remove an
        /// earlier error.
        /// </summary>
        private readonly Dictionary<string, string> _erros = new Dictionary<string, string>();

        public ImportarArquivoOrdemCompraDto Build()
        {
            // The whole dictionary travels in the exception's Data under "Erros", so the caller
            // can show every field's message at once; with no errors the same DTO instance is
            // returned on every call.
            if (_erros.Any())
                throw new Exception("Erros de validação de tela.") { Data = { ["Erros"] = _erros } };
            return _dto;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirCaminhoArquivo(string caminho)
        {
            // The path is stored even when blank, so the DTO holds the raw value while the error
            // is recorded.
            _dto.CaminhoArquivo = caminho;
            if (string.IsNullOrWhiteSpace(caminho))
                _erros["CaminhoArquivo"] = "O caminho do arquivo é obrigatório.";
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirCodigoUsuario(int codigoUsuario)
        {
            _dto.CodigoUsuario = codigoUsuario;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirEmpresa(string empresa)
        {
            // On failure the DTO field is left unchanged, so with input "12a" CodigoEmpresa stays
            // 0 and the error is kept; int.TryParse also fails on null and empty text, which is
            // how the "obrigatório" case is caught.
            if (!int.TryParse(empresa, out var codEmpresa))
                _erros["CodigoEmpresa"] = "O código da empresa é obrigatório e deve ser numérico.";
            else
                _dto.CodigoEmpresa = codEmpresa;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirFilial(string filial)
        {
            if (!int.TryParse(filial, out var codFilial))
                _erros["CodigoFilial"] = "O código da filial é obrigatório e deve ser numérico.";
            else
                _dto.CodigoFilial = codFilial;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirGeneroMaterial(string genero)
        {
            if (!int.TryParse(genero, out var codGenero))
                _erros["CodigoGenero"] = "O Código do Gênero é obrigatório e deve ser numérico.";
            else
                _dto.CodigoGenero = codGenero;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirNaturezaMaterial(string natureza)
        {
            if (!int.TryParse(natureza, out var codNatureza))
                _erros["CodigoNaturezaMaterial"] = "O Código da Natureza do Material é obrigatório e deve ser numérico.";
            else
                _dto.CodigoNaturezaMaterial = codNatureza;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirNomeFormulario(string formulario)
        {
            _dto.NomeFormulario = formulario;
            if (string.IsNullOrWhiteSpace(formulario))
                _erros["NomeFormulario"] = "O nome do formulário é obrigatório.";
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirSubGrupo(string subgrupo)
        {
            if (!int.TryParse(subgrupo, out var codSubgrupo))
                _erros["CodigoSubGrupo"] = "O Código do SubGrupo é obrigatório e deve ser numérico.";
            else
                _dto.CodigoSubGrupo = codSubgrupo;
            return this;
        }

        public ImportarArquivoOrdemCompraDtoBuilder DefinirTipoItem(string tipo)
        {
            if (!int.TryParse(tipo, out var codTipoItem))
                _erros["CodigoTipoItem"] = "O Código do Tipo de Item é obrigatório e deve ser numérico.";
            else
                _dto.CodigoTipoItem = codTipoItem;
            return this;
        }
    }
}
