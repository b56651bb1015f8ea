/*
 * Fills a FiltrosRecalcularEstoqueEnvioDto from raw string inputs through chained setters, each of
 * which returns the builder. Every setter writes straight into the wrapped DTO, so a DTO passed to
 * the constructor is changed in place and Build returns that same instance. Malformed input never
 * throws: dates become null, code lists drop entries that cannot be parsed, and an unknown
 * recalculation mode falls back to Tudo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;

namespace Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Builders
{
    public class FiltrosRecalcularEstoqueEnvioDtoBuilder
    {
        private readonly FiltrosRecalcularEstoqueEnvioDto _dto;

        public FiltrosRecalcularEstoqueEnvioDtoBuilder(FiltrosRecalcularEstoqueEnvioDto dto = null)
        {
            _dto = dto ?? new FiltrosRecalcularEstoqueEnvioDto();
        }

        public FiltrosRecalcularEstoqueEnvioDto Build()
        {
            return _dto;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetDataFim(string dataFim)
        {
            DateTime? data = null;
            // TryParse uses the current culture. A blank or unreadable string stores null, which
            // also clears any date set earlier.
            if (DateTime.TryParse(dataFim, out var parsed))
            {
                data = parsed;
            }
            _dto.DataFim = data;
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetDataInicio(string dataInicio)
        {
            DateTime? data = null;
            if (DateTime.TryParse(dataInicio, out var parsed))
            {
                data = parsed;
            }
            _dto.DataInicio = data;
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetListaCodigoFilial(string listaCodigoFilial)
        {
            _dto.ListaCodigoFilial = ParseCodigos(listaCodigoFilial);
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetListaCodigoGrupo(string listaCodigoGrupo)
        {
            _dto.ListaCodigoGrupo = ParseCodigos(listaCodigoGrupo);
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetListaCodigoProduto(string listaCodigoProduto)
        {
            _dto.ListaCodigoProduto = ParseCodigos(listaCodigoProduto);
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetListaCodigoSubGrupo(string listaCodigoSubGrupo)
        {
            _dto.ListaCodigoSubGrupo = ParseCodigos(listaCodigoSubGrupo);
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetModoRecalculo(string modoRecalculo)
        {
            // Both the integer parse and Enum.IsDefined must pass, so a numeric string outside the
            // enum's declared values still falls back to Tudo.
            if (int.TryParse(modoRecalculo, out var valor)
                && Enum.IsDefined(typeof(EModoRecalculo), valor))
            {
                _dto.ModoRecalculo = (EModoRecalculo)valor;
            }
            else
            {
                _dto.ModoRecalculo = EModoRecalculo.Tudo;
            }
            return this;
        }

        public FiltrosRecalcularEstoqueEnvioDtoBuilder SetTipoRecalculo(bool tipoRecalculo)
        {
            // true maps to Geral and false to Filtros. The validator uses this value to decide
            // whether at least one filter is required.
            _dto.TipoRecalculo = tipoRecalculo ? ETipoRecalculo.Geral : ETipoRecalculo.Filtros;
            return this;
        }

        private List<int> ParseCodigos(string valor)
        {
            var resultado = new List<int>();

            // Null or blank input yields an empty list rather than null, which keeps the
            // downstream Any() checks from throwing.
            if (string.IsNullOrWhiteSpace(valor))
            {
                return resultado;
            }

            foreach (var token in valor.Split(';'))
            {
                if (int.TryParse(token, out var codigo))
                {
                    resultado.Add(codigo);
                }
            }

            // Codes are separated by semicolons. Non-numeric or empty tokens are skipped and
            // repeats are removed, so "5;abc;5; 7" becomes 5 and 7.
            return resultado.Distinct().ToList();
        }
    }
}
