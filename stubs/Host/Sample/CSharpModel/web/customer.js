Placeholder for customer.js, as the KB's build leaves it.
