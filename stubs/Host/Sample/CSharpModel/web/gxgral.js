Placeholder for gxgral.js, as the KB's build leaves it.
